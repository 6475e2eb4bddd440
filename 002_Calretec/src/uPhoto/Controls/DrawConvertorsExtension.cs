/*
 * Converts rectangles and colors between System.Drawing, Windows.UI and WPF types, keeping the
 * alpha, red, green and blue bytes unchanged.
 */
namespace uPhoto.Controls
{
    using System.Drawing;
    using System.Windows.Media;
    using Windows.UI;

    public static class DrawConvertorsExtension
    {
        /// <summary>
        /// The integer coordinates pass through float on their way into the Rect.
        /// </summary>
        public static Windows.Foundation.Rect Rect(this System.Drawing.Rectangle rec) => 
            new Windows.Foundation.Rect((float) rec.X, (float) rec.Y, (float) rec.Width, (float) rec.Height);

        public static Windows.UI.Color Color(this System.Drawing.Color rec) => 
            Windows.UI.Color.FromArgb(rec.A, rec.R, rec.G, rec.B);

        public static System.Drawing.Color Color(this Windows.UI.Color rec) => 
            System.Drawing.Color.FromArgb(rec.A, rec.R, rec.G, rec.B);

        public static System.Windows.Media.Color WpfColor(this Windows.UI.Color rec) => 
            System.Windows.Media.Color.FromArgb(rec.A, rec.R, rec.G, rec.B);

        /// <summary>
        /// Replaces the alpha byte instead of scaling it, so 128 gives half opacity whatever the
        /// original alpha was.
        /// </summary>
        public static Windows.UI.Color Opacity(this Windows.UI.Color rec, byte opacity)
        {
            byte alpha = opacity;
            return Windows.UI.Color.FromArgb(alpha, rec.R, rec.G, rec.B);
        }

        /// <summary>
        /// Packs the color as 0x00BBGGRR and drops alpha. For R=0x12, G=0x34, B=0x56 the result is
        /// 0x00563412.
        /// </summary>
        public static uint ColorToWin32Uint(System.Windows.Media.Color mediaColor) => 
            ((((uint) mediaColor.B) << 0x10) | (((uint) mediaColor.G) << 8)) | mediaColor.R;
    }
}
