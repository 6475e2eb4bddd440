/*
 * Runs graphic-processor commands that produce image data for stored pictures and faces.
 * RecreateThumbnailAndMetadata submits an import command and packs its thumbnail, metadata, video
 * metadata, face chips and import time into a FileImportResult. SquareThumbSized makes a square
 * thumbnail stream. It either decodes the picture squared in one step, or decodes it larger and
 * crops around the mean face position. PersonThumb extracts the cover-face thumbnail for a person
 * and stores its length on that person.
 */
using System.IO;
using System.Linq;
using GraphicProcessor;
using GraphicProcessor.Commands;
using GraphicProcessor.Jpeg;
using Calretec.Platform.Memory;
using uCoreServices;
using uCoreServices.BusinessLogic;
using uCoreServices.FAL;
using uStorage;
using static uStorage.DB;
using uStorage.Data;
using uStorage.ViewModel;
using System.Windows.Media.Imaging;
using System.Windows;

namespace Calretec.BusinessLogic
{
    public class DBToBusinessLogic : IDBToBusinessLogic
    {
        public static FileImportResult? RecreateThumbnailAndMetadata(FileInfoExt fullPath)
        {
            var importCMD = new GraphicCmd_ImportFile()
            {
                Input = new GraphicCmd_ImportFile.InputParams()
                {
                    FilePath = fullPath
                }
            };
            GraficCmdManager.PutCMD(importCMD);

            // A FileImportResult is built only when the thumbnail output is a MemoryStream; any
            // other stream, or none, makes the method return null.
            if (importCMD.Output.ThumbnailStream is MemoryStream)
            {
                return new FileImportResult()
                {
                    MemoryStream = (MemoryStream)importCMD.Output.ThumbnailStream,
                    Metadata = (GraphicProcessor.MetaData_GeneralItem)importCMD.Output.MetaData,
                    VideoMetadata = (GraphicProcessor.MetaData_VideoItem)importCMD.Output.MetaDataVideo,
                    FaceChips = importCMD.Output.FaceChips,
                    ImportTime = importCMD.Output.ImportTime
                };
            }
            else
                return null;
        }


        /// <summary>
        /// Returns a square image of side thumbnailSize through stream. In the face-crop path,
        /// stream is null whenever result is false.
        /// </summary>
        public void SquareThumbSized(InstanceExecutor executor, PictureFile picture, int thumbnailSize, bool optimizeForFaces, out bool result, out MemoryStream stream)
        {
            // The face path is taken only when optimizeForFaces is set and at least one face
            // exists, which also guarantees the Average calls below never see an empty list.
            if (!(optimizeForFaces && picture.MetaDataArray.Faces.Count > 0))
            {
                var cmd = new GraphicCmd_PyramidDecode()
                {
                    Input = new GraphicCmd_PyramidDecode.InputParams()
                    {
                        FilePath = new FileInfoExt(executor.Pic_FullFilePath(picture)),
                        ThumbnailSize = thumbnailSize,
                        OutputToStream = true,
                        TargetFormat = System.Windows.Media.PixelFormats.Bgr24,
                        Squared = true,
                    }
                };
                CommandBase.RunCommand(cmd);
                result = cmd.Result == ResultCode.Success;
                // The stream is taken from the command output as it is, whatever the result code
                // says.
                stream = (MemoryStream)cmd.Output.ThumbnailStream;
            }
            else
            {
                //create thumb
                var cmd = new GraphicCmd_PyramidDecode()
                {
                    Input = new GraphicCmd_PyramidDecode.InputParams()
                    {
                        FilePath = new FileInfoExt(executor.Pic_FullFilePath(picture)),
                        ThumbnailSize = thumbnailSize * 2,
                        TargetFormat = System.Windows.Media.PixelFormats.Bgr24
                    }
                };
                CommandBase.RunCommand(cmd);

                if (cmd.Result != ResultCode.Success)
                {
                    stream = null;
                    result = false;
                    return;
                }

                // Face positions are treated as fractions of the image and scaled by pixel size
                // below. For example, faces at X 0.2 and 0.4 average to 0.3, which gives x = 240
                // on an 800-pixel-wide bitmap.
                var foundFace = picture.MetaDataArray.Faces.Average(x => x.X);
                var foundFaceY = picture.MetaDataArray.Faces.Average(x => x.Y);

                try
                {
                    var resized = WicDecoder.CropToSquareAroundPoi(cmd.Output.Bitmap, thumbnailSize, new Point(foundFace * cmd.Output.Bitmap.PixelWidth, foundFaceY * cmd.Output.Bitmap.PixelHeight));
                    // Unlike the direct path, the output stream comes from Manager.Instance and is
                    // filled here by a JPEG encoder at quality 90.
                    stream = Manager.Instance.GetStream();

                    try
                    {
                        var encoder = new JpegBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(resized));
                        encoder.QualityLevel = 90; // Set JPEG quality level
                        encoder.Save(stream);
                    }
                    catch
                    {
                        // If encoding fails, the stream is closed before rethrowing. The outer
                        // catch then reports false with a null stream.
                        stream.Close();
                        throw;
                    };

                    result = true;
                }
                catch
                {
                    result = false;
                    stream = null;
                }
            }
        }

        /// <summary>
        /// Extraction runs only if the person's CoverFaceId matches a face in face.MetaDataArray.
        /// With no match, no command runs and ThumbnailLength keeps its old value.
        /// </summary>
        public void PersonThumb(InstanceExecutor executor, FaceViewModel face)
        {
            GraphicCmd_ExtractFaceCover cmd = new GraphicCmd_ExtractFaceCover();
            cmd.Input = new GraphicCmd_ExtractFaceCover.InputParams()
            {
                Orientation = face.File.MetaDataArray.EXIF_Orientation,
                FilePath = new FileInfoExt(executor.Pic_FullFilePath(face.File)),
                Id = face.Person.ObjID,
                MetaData = face.File.MetaDataArray
            };
            var matchingFace = face.MetaDataArray.Faces.FirstOrDefault((GraphicProcessor.MetaData_Face x) => x.FaceObjectId == face.Person.CoverFaceId);
            if (matchingFace != null)
            {
                cmd.Input.Face = matchingFace;
                CommandBase.RunCommand(cmd);
                face.Person.ThumbnailLength = cmd.Output.ThumbLength;
            }
        }
    }
}
