/*
 * Rescales an image with WPF imaging. ResizeImage decodes the first frame of SourceFilePath,
 * applies a uniform ScaleTransform by Scale and re-encodes the result into a pooled MemoryStream
 * in TargetStream, picking the encoder from the detected file format. The source frame's
 * thumbnail, metadata and color contexts are carried over. Result starts as Succesfull and is
 * replaced by FileNotFound, FailedToRead, FileFormatIsNotSupported or FailedToWriteInStream at the
 * step that fails.
 */
using System;
using System.IO;
using GraphicProcessor.Commands;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.FAL;
using uPhoto;
using Calretec.Platform.Memory;

namespace GraphicProcessor
{
    public class GraphicCmd_WICResize
    {
        public Exception                Exception;
        public ResultCode               Result;
        public string                   SourceFilePath;  // A path to source media file from whom a thumbnail to be created
        public MemoryStream             TargetStream;    // A stream for the thumbnail data.
        public System.Drawing.Size      TargetSize;      // A size of thumbnail in pixels.

        /// <summary>
        /// Factor applied to both axes, so 0.5 turns a 4000x3000 image into 2000x1500; TargetSize
        /// is not read by ResizeImage.
        /// </summary>
        public double                   Scale;

    #region - ctor -

        public GraphicCmd_WICResize()
        {

        }

    #endregion

        public void Execute()
        {
            ResizeImage(this);
        }

        internal static void ResizeImage(GraphicCmd_WICResize cmd)
        {
            cmd.Result = ResultCode.Succesfull;

            var fi = new FileInfoExt (cmd.SourceFilePath);
            if (!fi.Exists)
            {
                cmd.Result = ResultCode.FileNotFound;
                return;
            }

            BinaryFormat format = FAL.GetFileFormat(fi);

            Stream inStream;
            try
            {
                // Any exception while opening the stream maps to FailedToRead.
                inStream = FAL.GetFileStream(fi);
            }
            catch 
            {
                cmd.Result = ResultCode.FailedToRead;
                return;
            }

            BitmapDecoder decoder = null;
            try
            {
                // BitmapCacheOption.None defers reading pixels, so inStream has to stay open until
                // the encoder has saved; it is closed only afterwards or on a failure path.
                decoder = BitmapDecoder.Create (inStream, 
                    BitmapCreateOptions.PreservePixelFormat, 
                    BitmapCacheOption.None);
            }
            catch
            {
                cmd.Result = ResultCode.FileFormatIsNotSupported;
                inStream.Close();
                return;
            }


            BitmapMetadata meta = null;
            try
            {
                // Metadata is optional: if reading it throws, meta stays null and the frame is
                // built without it.
                meta = decoder.Frames[0].Metadata as BitmapMetadata;
            }
            catch{}
            
            // Use basic decoding (no crop, no decodePixelHint)
            var transformed = new TransformedBitmap(
                decoder.Frames[0],
                new ScaleTransform(cmd.Scale, cmd.Scale)
            );

            var frame = BitmapFrame.Create(transformed, decoder.Frames[0].Thumbnail, meta, decoder.Frames[0].ColorContexts);

            BitmapEncoder encoder;
                 // Bmp, Gif, Png and Tiff keep their own format; every other detected format, Jpeg
                 // included, is written as JPEG at quality 90.
                 if (format == BinaryFormat.Bmp)  encoder = new BmpBitmapEncoder();
            else if (format == BinaryFormat.Gif)  encoder = new GifBitmapEncoder();
            else if (format == BinaryFormat.Png)  encoder = new PngBitmapEncoder();
            else if (format == BinaryFormat.Tiff) encoder = new TiffBitmapEncoder();
            else
            {
                encoder = new JpegBitmapEncoder();
                (encoder as JpegBitmapEncoder).QualityLevel = 90;
            }

            // The pooled stream is cast to MemoryStream, so GetStream must return one here or the
            // cast throws.
            cmd.TargetStream = (MemoryStream)Manager.Instance.GetStream();
            try
            {
                encoder.Frames.Add(frame);
                encoder.Save(cmd.TargetStream);
            }
            catch
            {
                // On an encode failure the target stream is closed but stays assigned to
                // TargetStream, so callers must check Result before using it.
                cmd.TargetStream.Close();
                cmd.Result = ResultCode.FailedToWriteInStream;

                inStream.Close();
                return;
            }

            inStream.Close();
        }
    }
}
