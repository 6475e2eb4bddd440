using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PhotoSauce.MagicScaler;

namespace GraphicProcessor;

/// <summary>
/// Hands a WPF bitmap to MagicScaler. Bgr24, Bgra32 and Gray8 bitmaps are read as they are; any
/// other format is converted to Bgra32 first.
/// </summary>
public sealed class WicPixelSource : IPixelSource
{
    // WIC's pixel format ids.
    private static readonly Guid Bgr24bpp = new Guid("6fddc324-4e03-4bfe-b185-3d77768dc90c");
    private static readonly Guid Bgra32bpp = new Guid("6fddc324-4e03-4bfe-b185-3d77768dc90f");
    private static readonly Guid Grey8bpp = new Guid("6fddc324-4e03-4bfe-b185-3d77768dc908");

    private readonly BitmapSource bitmap;

    public WicPixelSource(BitmapSource bitmap)
    {
        if (bitmap.Format == System.Windows.Media.PixelFormats.Bgr24)
        {
            Format = Bgr24bpp;
        }
        else if (bitmap.Format == System.Windows.Media.PixelFormats.Gray8)
        {
            Format = Grey8bpp;
        }
        else
        {
            if (bitmap.Format != System.Windows.Media.PixelFormats.Bgra32)
            {
                bitmap = new FormatConvertedBitmap(bitmap, System.Windows.Media.PixelFormats.Bgra32, null, 0);
                bitmap.Freeze();
            }
            Format = Bgra32bpp;
        }
        this.bitmap = bitmap;
    }

    public Guid Format { get; }

    public int Width => bitmap.PixelWidth;

    public int Height => bitmap.PixelHeight;

    public unsafe void CopyPixels(System.Drawing.Rectangle sourceArea, int cbStride, Span<byte> buffer)
    {
        fixed (byte* pixels = buffer)
        {
            bitmap.CopyPixels(new Int32Rect(sourceArea.X, sourceArea.Y, sourceArea.Width, sourceArea.Height), (IntPtr)pixels, buffer.Length, cbStride);
        }
    }
}

/// <summary>
/// Encoder formats by MIME type, as ProcessImageSettings.TrySetEncoderFormat takes them.
/// </summary>
public static class ImageFileType
{
    public const string Jpeg = "image/jpeg";
}
