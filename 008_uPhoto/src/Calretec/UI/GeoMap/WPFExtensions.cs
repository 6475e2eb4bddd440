using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MapControl.WPF
{
    internal static class WPFExtensions
    {
        /// <summary>
        /// The pixels of a decoded image as a frozen 32-bit premultiplied BGRA bitmap, the layout
        /// the GPU thumbnails are built from; freezing lets another thread read it.
        /// </summary>
        public static BitmapSource GetSourceBitmap(BitmapSource image)
        {
            BitmapSource bitmap = image.Format == PixelFormats.Pbgra32 ? image : new FormatConvertedBitmap(image, PixelFormats.Pbgra32, null, 0);
            if (bitmap.CanFreeze && !bitmap.IsFrozen)
            {
                bitmap.Freeze();
            }

            return bitmap;
        }
    }
}
