/*
 * Tests whether decoding works for a sample file stored in the application startup folder. It
 * decodes the first frame and copies it into a Raster, returning true only when that Raster is
 * created.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace GraphicProcessor.Raw;

public static class AV1Check
{
    public static bool IsAV1ExtensionActuallyFunctional()
    {
        // A missing sample file, an unreadable format or a missing codec all throw, and every
        // exception ends in false.
        try
        {
            byte[] testPixels = File.ReadAllBytes(Path.Combine(System.Windows.Forms.Application.StartupPath, StringLookup.Get(-1156145441)));
            using (var ms = new MemoryStream(testPixels))
            {
                BitmapSource dummy = BitmapDecoder.Create(ms, BitmapCreateOptions.None, BitmapCacheOption.None).Frames[0];
                // Copying into a Raster forces the pixels to be decoded rather than only the
                // header; its unmanaged buffer is freed straight away.
                Raster r = Raster.FromBitmapSource(dummy);
                if (r!= null)
                {
                    r.Dispose();
                    return true;
                }
            }
        }
        catch (FileFormatException)
        {
            return false;
        }
        catch (NotSupportedException)
        {
            return false;
        }
        catch (Exception)
        {
            return false;
        }
        return false;
    }
}
