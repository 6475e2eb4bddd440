/*
 * Crops face thumbnails out of a photo for use as person covers. Both methods follow the same
 * steps. They decode the image to 24-bit BGR, turn the face's normalized box into a pixel
 * rectangle that follows the EXIF orientation, and widen it by fixed margins. They then clamp it
 * to the bitmap and trim it toward the aspect of uPhoto.BasicConstant.PersonCoverSize. Finally
 * MagicScaler crops, scales and encodes the result as JPEG for
 * ThumbnailsEngine.WritePersonThumbnail. ExtractFromFrame does this for many faces in parallel and
 * returns bytes per face, while BuildFaceCover handles one face and reports through the command's
 * Result.
 */
using PhotoSauce.MagicScaler;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using uCoreServices;
using uPhoto;

namespace GraphicProcessor;

public class FaceChips
{
    /// <summary>
    /// Each face decodes its own copy of the image from metadata.MediumPath, so faces run
    /// independently under Parallel.ForEach and only meet in the concurrent bag. A face whose
    /// decode or encode fails is left out instead of raising an error. The result can therefore
    /// hold fewer entries than faces, in no particular order, and an empty list gives an empty
    /// dictionary.
    /// </summary>
    public static Dictionary<MetaData_Face, byte[]> ExtractFromFrame(List<MetaData_Face> faces, BitmapSource frame, MetaData_GeneralItem metadata, float inflate = 0)
    {
        frame.Freeze();
        var bag = new ConcurrentBag<(MetaData_Face, byte[])>();
        Parallel.ForEach(faces, 
            face =>
        {
            // ThumbnailSize is the shorter stored side, e.g. an image of 4000 by 3000 asks for
            // 3000.
            GraphicCmd_PyramidDecode decCmd = new GraphicCmd_PyramidDecode();
            decCmd.Input = new GraphicCmd_PyramidDecode.InputParams
            {
                FilePath = metadata.MediumPath,
                Quality = QualityLevel.FullDecode,
                TargetFormat = PixelFormats.Bgr24,
                ThumbnailSize = Math.Min(metadata.Width, metadata.Height)                
            };

            decCmd.Execute();
            if (decCmd.Result != GraphicProcessor.Commands.ResultCode.Succesfull || decCmd.Output?.Bitmap == null)
            {
                return;
            }
            var src = decCmd.Output.Bitmap;

            // Freezing lets the bitmap be read from the thread that Task.Run uses below, since an
            // unfrozen WPF bitmap is tied to the thread that created it.
            if (src.CanFreeze && !src.IsFrozen)
                src.Freeze();

            MetaData_Face face_ = face;

            // rotate the face box in accordance with the orientation of the frame
            Rotation rot = Rotation.Rotate0;
            // EXIF orientations 3, 6 and 8 select Rotate180, Rotate90 and Rotate270. Every other
            // value, mirrored ones included, keeps Rotate0.
            int orientation = metadata.EXIF_Orientation;
            if (orientation == 8 || orientation == 6 || orientation == 3)
            {
                var rotDegree = orientation == 8 ? 270 : (orientation == 6 ? 90 : 180);
                rot = rotDegree == 180 ? Rotation.Rotate180 : (rotDegree == 90 ? Rotation.Rotate90 : Rotation.Rotate270);
            }

            // X and Y are read as the box center and W and H as its size, all within the unit
            // square that is also passed as the bounds for the rotation.
            var faceBox = Geometry.RotateRectangle(new System.Drawing.RectangleF(face_.X - face_.W / 2, face_.Y - face_.H / 2, face_.W, face_.H), new System.Drawing.RectangleF(0.0f, 0.0f, 1.0f, 1.0f), rot);
            
            Int32Rect rect;
            if (!face_.ManuallyAdded) 
            {
                // Shifting by half the size puts an unrotated box's corner at (X, Y), so faces
                // from this origin are treated as giving a corner there rather than a center.
                if (face_.Origin == FaceOrigin.SphereFace)
                {
                    faceBox.Y += faceBox.Height / 2;
                    faceBox.X += faceBox.Width / 2;
                }
                
                // Automatic faces get a wide margin: 0.8 of the box height above, 1.7 below and
                // 0.9 of the width on each side, with each edge clamped to 0..1. Example: a box at
                // top 0.3 and left 0.4 with size 0.1 by 0.1 gives top 0.22, bottom 0.57, left 0.31
                // and right 0.59. On a 1000 by 800 bitmap that becomes a 280 by 280 rectangle at
                // (310, 176).
                var top = faceBox.Top - faceBox.Height * 0.8f > 0 ? faceBox.Top - faceBox.Height * 0.8f : 0;
                var bottom = faceBox.Bottom + faceBox.Height * 1.7f < 1 ? faceBox.Bottom + faceBox.Height * 1.7f : 1;
                var left = faceBox.Left - faceBox.Width * 0.9f > 0 ? faceBox.Left - faceBox.Width * 0.9f : 0;
                var right = faceBox.Right + faceBox.Width * 0.9f < 1 ? faceBox.Right + faceBox.Width * 0.9f : 1;

                rect = new Int32Rect(
                    Convert.ToInt32(src.PixelWidth * left),
                    Convert.ToInt32(src.PixelHeight * top),
                    Convert.ToInt32(src.PixelWidth * (right - left)),
                    Convert.ToInt32(src.PixelHeight * (bottom - top)));

            }
            else
            {
                // Manually added faces get a tight margin: 0.06 of the height above, 0.34 below
                // and 0.1 of the width on each side.
                var top = faceBox.Top - faceBox.Height * 0.06f > 0 ? faceBox.Top - faceBox.Height * 0.06f : 0;
                var bottom = faceBox.Bottom + faceBox.Height * 0.34f < 1 ? faceBox.Bottom + faceBox.Height * 0.34f : 1;
                var left = faceBox.Left - faceBox.Width * 0.1f > 0 ? faceBox.Left - faceBox.Width * 0.1f : 0;
                var right = faceBox.Right + faceBox.Width * 0.1f < 1 ? faceBox.Right + faceBox.Width * 0.1f : 1;

                rect = new Int32Rect(
                    Convert.ToInt32(src.PixelWidth * left),
                    Convert.ToInt32(src.PixelHeight * top),
                    Convert.ToInt32(src.PixelWidth * (right - left)),
                    Convert.ToInt32(src.PixelHeight * (bottom - top)));
            }

            // Rounding by Convert.ToInt32 can push the far edge a pixel past the bitmap, so width
            // and height are cut back to fit.
            if (rect.X < 0) rect.X = 0;
            if (rect.Y < 0) rect.Y = 0;
            if (rect.X + rect.Width > src.PixelWidth) rect.Width = src.PixelWidth - rect.X;
            if (rect.Y + rect.Height > src.PixelHeight) rect.Height = src.PixelHeight - rect.Y;

            var coverSize = uPhoto.BasicConstant.PersonCoverSize;

            // aspect-fill
            int width = coverSize.Width;
            int height = coverSize.Height;
            int x = rect.X;
            int y = rect.Y;
            int w = rect.Width;
            int h = rect.Height;

            // A crop narrower than 3:4 keeps its width and top edge and loses height to match the
            // cover aspect. A crop wider than the cover keeps its height and loses width equally
            // on both sides. If the cover were 300 by 400, a 280 by 280 rectangle at x 310 would
            // become 210 wide at x 345, and a 150 by 400 one would become 150 by 200. Rectangles
            // in between stay unchanged.
            if ((float)rect.Width / rect.Height < 0.75f)
            {
                h = Convert.ToInt32(height * ((float)rect.Width / width));
            }
            else if (rect.Width * height > width * rect.Height)
            {
                w = Convert.ToInt32(width * ((float)rect.Height / height));
                x = rect.X + (rect.Width - w) / 2;
            }

            if (x < 0) x = 0;
            if (y < 0) y = 0;
            if (x + w > src.PixelWidth) w = src.PixelWidth - x;
            if (y + h > src.PixelHeight) h = src.PixelHeight - y;

            try
            {
                using var stream = Calretec.Platform.Memory.Manager.Instance.GetStream();

                // crop, resize
                var settings = new ProcessImageSettings
                {
                    Crop = new System.Drawing.Rectangle(x, y, w, h),
                    Width = width,
                    Height = height,
                    ResizeMode = CropScaleMode.Crop,
                    EncoderOptions = new JpegEncoderOptions { Quality = 95, Subsample = ChromaSubsampleMode.Subsample420 },
                    ColorProfileMode = ColorProfileMode.NormalizeAndEmbed,
                };

                settings.TrySetEncoderFormat(ImageFileType.Jpeg);

                // MagicScaler runs on a thread-pool thread while this thread blocks on GetResult.
                // GetResult rethrows any processing exception, so the catch below then skips the
                // face.
                var t = Task.Run(() =>
                {   
                    var source = new WicPixelSource(src);
                    return MagicImageProcessor.ProcessImage(source, stream, settings);
                });

                t.GetAwaiter().GetResult();

                // Rewinds the freshly written stream so WritePersonThumbnail reads it from the
                // start. Every face of one call passes the same metadata.Id.
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                ThumbnailsEngine.WritePersonThumbnail(stream, metadata.Id);
                
                bag.Add(new (face, stream.ToArray()));
            }
            catch
            {
                return;
            }
        });

        // Two faces that compare equal and both succeed would produce a repeated key, making
        // ToDictionary throw.
        return bag.ToDictionary(x => x.Item1, x => x.Item2);
    }

    /// <summary>
    /// Crops a single face from cmd.Input the same way, taking the orientation from
    /// cmd.Input.Orientation. Unlike ExtractFromFrame it scales with Stretch, encodes 4:4:4 chroma
    /// and converts to sRGB. It sets FailedToRead when decoding fails, FailedToEncode when
    /// processing or writing throws, and Succesfull otherwise, and it stores the encoded length in
    /// cmd.Output.ThumbLength.
    /// </summary>
    internal static void BuildFaceCover(GraphicCmd_ExtractFaceCover cmd)
    {
        // Decode the full bitmap, converted to 24-bit BGR.
        GraphicCmd_PyramidDecode decCmd = new GraphicCmd_PyramidDecode
        {
            Input = new GraphicCmd_PyramidDecode.InputParams
            {
                FilePath = cmd.Input.FilePath,
                Quality = QualityLevel.FullDecode,
                TargetFormat = PixelFormats.Bgr24,
                ThumbnailSize = Math.Min(cmd.Input.MetaData.Width, cmd.Input.MetaData.Height)                
            }
        };


        decCmd.Execute();

        if (decCmd.Result != GraphicProcessor.Commands.ResultCode.Succesfull || decCmd.Output?.Bitmap == null)
        {
            cmd.Result = GraphicProcessor.Commands.ResultCode.FailedToRead;
            return;
        }
        var src = decCmd.Output.Bitmap;


        if (src.CanFreeze && !src.IsFrozen)
            src.Freeze();

        var face = cmd.Input.Face;

        // rotate the face box in accordance with the orientation of the frame
        Rotation rot = Rotation.Rotate0;
        int ori = cmd.Input.Orientation;
        if (ori == 8 || ori == 6 || ori == 3)
        {
            var rotDegree = ori == 8 ? 270 : (ori == 6 ? 90 : 180);
            // The mapping matches ExtractFromFrame: orientation 6 gives Rotate90 and 8
            // gives Rotate270.
            rot = rotDegree == 180 ? Rotation.Rotate180 : (rotDegree == 90 ? Rotation.Rotate90 : Rotation.Rotate270);
        }

        // Dividing by 2f gives a floating result whatever the numeric type of W and H.
        var faceBox = Geometry.RotateRectangle(new System.Drawing.RectangleF(face.X - face.W / 2f, face.Y - face.H / 2f, face.W, face.H), new System.Drawing.RectangleF(0.0f, 0.0f, 1.0f, 1.0f), rot);
        
        Int32Rect rect;
        if (!face.ManuallyAdded) 
        {
            if (face.Origin == FaceOrigin.SphereFace)
            {
				faceBox.Y += faceBox.Height / 2;
                faceBox.X += faceBox.Width / 2;
            }
            
            var top = faceBox.Top - faceBox.Height * 0.8f > 0 ? faceBox.Top - faceBox.Height * 0.8f : 0;
            var bottom = faceBox.Bottom + faceBox.Height * 1.7f < 1 ? faceBox.Bottom + faceBox.Height * 1.7f : 1;
            var left = faceBox.Left - faceBox.Width * 0.9f > 0 ? faceBox.Left - faceBox.Width * 0.9f : 0;
            var right = faceBox.Right + faceBox.Width * 0.9f < 1 ? faceBox.Right + faceBox.Width * 0.9f : 1;

            rect = new Int32Rect(
                Convert.ToInt32(src.PixelWidth * left),
                Convert.ToInt32(src.PixelHeight * top),
                Convert.ToInt32(src.PixelWidth * (right - left)),
                Convert.ToInt32(src.PixelHeight * (bottom - top)));

        }
        else
        {
            var top = faceBox.Top - faceBox.Height * 0.06f > 0 ? faceBox.Top - faceBox.Height * 0.06f : 0;
            var bottom = faceBox.Bottom + faceBox.Height * 0.34f < 1 ? faceBox.Bottom + faceBox.Height * 0.34f : 1;
            var left = faceBox.Left - faceBox.Width * 0.1f > 0 ? faceBox.Left - faceBox.Width * 0.1f : 0;
            var right = faceBox.Right + faceBox.Width * 0.1f < 1 ? faceBox.Right + faceBox.Width * 0.1f : 1;

            rect = new Int32Rect(
                Convert.ToInt32(src.PixelWidth * left),
                Convert.ToInt32(src.PixelHeight * top),
                Convert.ToInt32(src.PixelWidth * (right - left)),
                Convert.ToInt32(src.PixelHeight * (bottom - top)));
        }

        if (rect.X < 0) rect.X = 0;
        if (rect.Y < 0) rect.Y = 0;
        if (rect.X + rect.Width > src.PixelWidth) rect.Width = src.PixelWidth - rect.X;
        if (rect.Y + rect.Height > src.PixelHeight) rect.Height = src.PixelHeight - rect.Y;

        var coverSize = uPhoto.BasicConstant.PersonCoverSize;

        // aspect-fill
        int width = coverSize.Width;
        int height = coverSize.Height;
        int x = rect.X;
        int y = rect.Y;
        int w = rect.Width;
        int h = rect.Height;

        // Same aspect trim as in ExtractFromFrame. Stretch below then scales to the exact cover
        // size even when the clamping left a slightly different aspect.
        if ((float)rect.Width / rect.Height < 0.75f)
        {
            h = Convert.ToInt32(height * ((float)rect.Width / width));
        }
        else if (rect.Width * height > width * rect.Height)
        {
            w = Convert.ToInt32(width * ((float)rect.Height / height));
            x = rect.X + (rect.Width - w) / 2;
        }

        if (x < 0) x = 0;
        if (y < 0) y = 0;
        if (x + w > src.PixelWidth) w = src.PixelWidth - x;
        if (y + h > src.PixelHeight) h = src.PixelHeight - y;

        // The source here and the stream below are created before the try, so an exception from
        // either reaches the caller instead of setting FailedToEncode.
        var source = new WicPixelSource(src);

        // crop, resize
        var settings = new ProcessImageSettings
        {
            Crop = new System.Drawing.Rectangle(x, y, w, h),
            Width = width,
            Height = height,
            ResizeMode = CropScaleMode.Stretch,
            EncoderOptions = new JpegEncoderOptions { Quality = 95, Subsample = ChromaSubsampleMode.Subsample444 },
            ColorProfileMode = ColorProfileMode.ConvertToSrgb,
        };

        settings.TrySetEncoderFormat(ImageFileType.Jpeg);

        using var stream = Calretec.Platform.Memory.Manager.Instance.GetStream();

        try
        {
            var t = Task.Run(() => MagicImageProcessor.ProcessImage(source, stream, settings));

            t.GetAwaiter().GetResult();

            stream.Seek(0, System.IO.SeekOrigin.Begin);
            ThumbnailsEngine.WritePersonThumbnail(stream, cmd.Input.Id);
            cmd.Output.ThumbLength = stream.Length;
        }
        catch
        {
            cmd.Result = GraphicProcessor.Commands.ResultCode.FailedToEncode;
            return;
        }

        cmd.Result = GraphicProcessor.Commands.ResultCode.Succesfull;
    }
}
