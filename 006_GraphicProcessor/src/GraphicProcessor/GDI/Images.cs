using System.Windows.Media.Imaging;
using uCoreServices.Interfaces;

namespace GraphicProcessor.GDI
{
    /// <summary>
    /// Decoded previews kept in memory, by object and size step (ImagesDepot.PreviewPow + n).
    /// Nothing in the program stores decoded previews here, so a lookup finds none.
    /// </summary>
    public static class Images
    {
        public static bool TryGetCachedBitmap(IThumbObject obj, int sizeStep, out BitmapSource bitmap)
        {
            bitmap = null;
            return false;
        }
    }
}
