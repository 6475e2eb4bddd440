using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GraphicProcessor.Raw;
using Point = System.Windows.Point;

// extension util
using uCoreServices;
using uCoreServices.IO;
using uCoreServices.FAL;
using uCoreServices.Enumerations;

namespace GraphicProcessor.Jpeg;

public class WicDecoder {
    /// <summary>
    /// Probed once per process in the static constructor, so installing the codec later needs a
    /// restart to be seen.
    /// </summary>
    internal static bool Av1Functional;

    static WicDecoder()
    {
        Av1Functional = AV1Check.IsAV1ExtensionActuallyFunctional();
    }

    // ----------------------
    internal static GraphicProcessor.Commands.ResultCode TryDecode(Stream stream, System.Drawing.Size targetSize, out BitmapImage bitmap, out bool colorProfileIgnored)
    {
        DecodeArgs env;
        env.InputStream = stream;
        env.TargetSize  = targetSize;
        colorProfileIgnored = false;
        
        // A null or unreadable stream returns FailedToRead without throwing; Decode needs a
        // seekable stream too.
        if (env.InputStream == null || !env.InputStream.CanRead)
        {
            bitmap = null;
            return Commands.ResultCode.FailedToRead;
        }

        try
        {
            bitmap = Decode(false, ref env);
            return Commands.ResultCode.Succesfull;
        }
        catch
        {
            // Retries with the color profile ignored, since a damaged or unsupported profile can
            // make decoding throw; the caller learns of it through colorProfileIgnored.
            try
            {
                bitmap = Decode(true, ref env);
                colorProfileIgnored = true;
                return Commands.ResultCode.Succesfull;
            }
            catch
            {
                bitmap = null;
                return Commands.ResultCode.FailedToRead;
            }
        }
    }

    /// <summary>
    /// Center-crops to the shorter side, then scales to targetSize. For example, 4000x3000 to 300
    /// gives a 3000x3000 crop at offset (500,0) and scale 0.1.
    /// </summary>
    internal static BitmapSource ResizeSquareCentered(BitmapSource source, int targetSize)
    {
        if (source == null || source.PixelWidth == 0 || source.PixelHeight == 0)
        {
            return null;
        }

        double w = source.PixelWidth;
        double h = source.PixelHeight;

        double cropSize, scale;

        if (w > h)     // Horizontal image — crop width to square, scale by height.
        {
            cropSize = h;
            scale    = targetSize / h;
        }
        else         // Vertical (or square) image — crop height to square, scale by width.
        {
            cropSize = w;
            scale    = targetSize / w;
        }

        double offsetX = (w - cropSize) / 2.0;
        double offsetY = (h - cropSize) / 2.0;

        var cropped = new CroppedBitmap(source, new Int32Rect((int)offsetX, (int)offsetY, (int)cropSize, (int)cropSize));

        var result  = new TransformedBitmap(cropped, new ScaleTransform(scale, scale));

        result.Freeze();

        return result;
    }

    /// <summary>
    /// Like ResizeSquareCentered, but centers the crop on poi, in source pixels, and clamps it
    /// inside the image. For example, W=4000, H=3000, poi=(100,100) gives x0=-1400, clamped to 0.
    /// </summary>
    public static BitmapSource CropToSquareAroundPoi(BitmapSource src, int targetSize, Point? poi)
    {
        // Validate input: ensure source is valid, has positive dimensions, and target is positive
        if (src == null || src.PixelWidth <= 0 || src.PixelHeight <= 0 || targetSize <= 0)
            return null;

        double W = src.PixelWidth;
        double H = src.PixelHeight;

        double side = Math.Min(W, H);
        double x0, y0;
        int ix, iy;

        double cx = W / 2.0;
        double cy = H / 2.0;

        if (poi.HasValue)
        {
            cx = poi.Value.X;
            cy = poi.Value.Y;
        }

        // Compute crop origin so that the square is centered on (cx, cy)
        x0 = cx - side / 2.0;
        y0 = cy - side / 2.0;

        // Clamp the crop square to remain inside
        // the source image bounds with proper aspect ratio
        x0 = Math.Clamp (x0, 0.0, W - side);
        y0 = Math.Clamp (y0, 0.0, H - side);

        // Convert floating-point coordinates to integer pixel indices
        // Round to nearest pixel to avoid subpixel artifacts
        ix = (int)Math.Round(x0);
        iy = (int)Math.Round(y0);

        int idx = (int)Math.Round(side);
        int idy = (int)Math.Round(side);

        // Guard: ensure indices remain within bounds
        // Can happen with rounding errors or very small sources
        // This must occur before creating CroppedBitmap
        if (ix < 0)
        {
            ix = 0;
        }

        if (iy < 0) 
        {
            iy = 0;
        }

        if (ix + idx > src.PixelWidth)
        {
            idx = src.PixelWidth - ix;
        }

        if (iy + idy > src.PixelHeight)
        {
            idy = src.PixelHeight - iy;
        }

        // Create square crop from source using integer indices
        // CroppedBitmap may still clip silently if indices are invalid,
        // so bounds must be validated above by clamping.
        var rect    = new Int32Rect(ix, iy, idx, idy);
        var cropped = new CroppedBitmap(src, rect);

        // Scale cropped square to target dimensions
        double scale = targetSize / side;

        var transformed = new TransformedBitmap(cropped, new ScaleTransform(scale, scale));

        transformed.Freeze();

        return transformed;
    }

    private static BitmapImage Decode(bool ignoreColorProfile, ref DecodeArgs env)
    {
        // Rewound because the first attempt in TryDecode has already consumed the stream.
        env.InputStream.Seek(0, SeekOrigin.Begin);

        BitmapImage bi = new BitmapImage();

        bi.BeginInit();
        bi.StreamSource = env.InputStream;

        // Set DecodePixelWidth and DecodePixelHeight
        bi.DecodePixelWidth     = env.TargetSize.Width;
        bi.DecodePixelHeight    = env.TargetSize.Height;

        // Combine your flags
        bi.CreateOptions	= BitmapCreateOptions.PreservePixelFormat | (ignoreColorProfile ? BitmapCreateOptions.IgnoreColorProfile : BitmapCreateOptions.None);
        // OnLoad reads all pixels during EndInit, so the stream may be closed afterwards and the
        // frozen image can cross threads.
        bi.CacheOption		= BitmapCacheOption.OnLoad;
        bi.EndInit();

        bi.Freeze();

        return bi;
    }

    // Auxiliary decoding context struct ----------------------------
    [StructLayout(LayoutKind.Auto)]
    private struct DecodeArgs {
        public Stream		InputStream;
        public System.Drawing.Size TargetSize;
    }
}
