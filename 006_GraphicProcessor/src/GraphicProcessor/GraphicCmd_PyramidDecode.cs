using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Calretec.Platform.Memory;
using GraphicProcessor.Commands;
using GraphicProcessor.Jpeg;
using uCoreServices.FAL;

namespace GraphicProcessor;

/// <summary>
/// How much of the image a decode keeps: a thumbnail-sized decode, or every pixel.
/// </summary>
public enum QualityLevel
{
    Thumbnail,
    FullDecode,
}

/// <summary>
/// Decodes an image at the size a thumbnail needs (its longer side ThumbnailSize, or its shorter
/// side when Squared, which then cuts it to a centred square) or, with FullDecode, whole. The
/// result is converted to TargetFormat when one is set, and handed out as a bitmap or, with
/// OutputToStream, as a JPEG (quality 90) in ThumbnailStream.
/// </summary>
public class GraphicCmd_PyramidDecode : CommandBase
{
    public class InputParams
    {
        public FileInfoExt FilePath;
        public int ThumbnailSize;
        public QualityLevel Quality;
        public PixelFormat TargetFormat;
        public bool Squared;
        public bool OutputToStream;
    }

    public class OutputObject
    {
        public BitmapSource Bitmap;
        public Stream ThumbnailStream;
    }

    public InputParams Input;
    public OutputObject Output;

    internal override void Execute()
    {
        Output = new OutputObject();
        if (Input.FilePath == null || !Input.FilePath.Exists)
        {
            Result = ResultCode.FileNotFound;
            return;
        }

        try
        {
            using (Stream stream = FAL.GetFileStream(Input.FilePath))
            {
                System.Drawing.Size size = System.Drawing.Size.Empty;
                if (Input.Quality != QualityLevel.FullDecode && Input.ThumbnailSize > 0)
                {
                    BitmapFrame header = BitmapDecoder.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None).Frames[0];
                    bool landscape = header.PixelWidth >= header.PixelHeight;
                    // Only one side is set, so the decoder keeps the aspect ratio.
                    if (landscape != Input.Squared)
                    {
                        size.Width = Math.Min(Input.ThumbnailSize, header.PixelWidth);
                    }
                    else
                    {
                        size.Height = Math.Min(Input.ThumbnailSize, header.PixelHeight);
                    }
                }

                Result = WicDecoder.TryDecode(stream, size, out BitmapImage decoded, out _);
                if (Result != ResultCode.Succesfull)
                {
                    return;
                }

                BitmapSource bitmap = decoded;
                if (Input.TargetFormat != default(PixelFormat) && bitmap.Format != Input.TargetFormat)
                {
                    bitmap = new FormatConvertedBitmap(bitmap, Input.TargetFormat, null, 0);
                    bitmap.Freeze();
                }
                if (Input.Squared)
                {
                    bitmap = WicDecoder.ResizeSquareCentered(bitmap, Input.ThumbnailSize);
                }

                if (Input.OutputToStream)
                {
                    JpegBitmapEncoder encoder = new JpegBitmapEncoder { QualityLevel = 90 };
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    MemoryStream thumbnail = Manager.Instance.GetStream();
                    encoder.Save(thumbnail);
                    thumbnail.Seek(0, SeekOrigin.Begin);
                    Output.ThumbnailStream = thumbnail;
                }
                else
                {
                    Output.Bitmap = bitmap;
                }
            }
        }
        catch (Exception e)
        {
            Exception = e;
            Result = ResultCode.FailedToRead;
        }
    }
}
