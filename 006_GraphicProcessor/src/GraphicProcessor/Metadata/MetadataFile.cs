/*
 * Runs the caller's edit on a clone of the first frame's metadata. Only when the edit returns true
 * is that frame saved, with the edited metadata, its thumbnail and colour contexts, through a
 * temporary file; a false return writes nothing and still counts as success.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using GraphicProcessor.Commands;

namespace GraphicProcessor.Metadata;

/// <summary>
/// Rewrites an image file with edited metadata. The frame is re-encoded from the undecoded
/// source frame, which WIC does without touching the pixels, into a temporary file that then
/// replaces the original; the file's lock is held throughout.
/// </summary>
internal static class MetadataFile
{
    public static ResultCode Rewrite(string path, Func<MetadataWrapper, BitmapFrame, bool> edit)
    {
        lock (MetadataFileLock.Get(path))
        {
            // The temporary file sits beside the original, so the final move stays within one
            // directory.
            string temp = path + ".tmp";
            try
            {
                using (Stream input = File.OpenRead(path))
                {
                    BitmapDecoder decoder;
                    try
                    {
                        decoder = BitmapDecoder.Create(input, BitmapCreateOptions.PreservePixelFormat | BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.None);
                    }
                    catch (Exception)
                    {
                        // An undecodable file returns before any temporary file exists.
                        return ResultCode.FailedToRead;
                    }

                    BitmapFrame frame = decoder.Frames[0];
                    // A frame without metadata gets an empty block in TIFF layout, or in JPEG
                    // layout for any other codec.
                    BitmapMetadata metadata = frame.Metadata is BitmapMetadata source ? source.Clone() : new BitmapMetadata(decoder.CodecInfo.FileExtensions.Contains("tif") ? "tiff" : "jpg");
                    if (!edit(new MetadataWrapper(metadata), frame))
                    {
                        return ResultCode.Succesfull;
                    }

                    BitmapEncoder encoder = BitmapEncoder.Create(decoder.CodecInfo.ContainerFormat);
                    encoder.Frames.Add(BitmapFrame.Create(frame, frame.Thumbnail, metadata, frame.ColorContexts));
                    using (Stream output = File.Create(temp))
                    {
                        encoder.Save(output);
                    }
                }
                // The move runs only after both streams are closed, and overwriting the original
                // is allowed.
                File.Move(temp, path, true);
                return ResultCode.Succesfull;
            }
            catch (Exception)
            {
                // Any failure while encoding or moving removes the temporary file and leaves the
                // original in place.
                if (File.Exists(temp))
                {
                    File.Delete(temp);
                }
                return ResultCode.FailedToWriteInStream;
            }
        }
    }
}
