/*
 * Holds the fonts the views draw text with, as seven static WinUiFont values built once when the
 * class is first used. Six use Segoe UI in rising sizes from 12 to 40 and one uses the symbol
 * family; weight and size set them apart.
 */
using Microsoft.UI.Text;
using Microsoft.UI.Xaml.Media;
using Windows.UI.Text;

namespace Calretec.WinUI
{
    /// <summary>
    /// The Fluent type ramp the views draw text with (sizes at 96 DPI; FontManager.GetFont scales
    /// them to the screen).
    /// </summary>
    public static class Typography
    {
        public static readonly WinUiFont Caption = new WinUiFont(new FontFamily(uPhoto.Controls.FontFamilies.SegoeUI), 12f, FontWeights.Normal, FontStyle.Normal);

        public static readonly WinUiFont Body = new WinUiFont(new FontFamily(uPhoto.Controls.FontFamilies.SegoeUI), 14f, FontWeights.Normal, FontStyle.Normal);

        /// <summary>
        /// Same family and size as Body (14); only the SemiBold weight differs.
        /// </summary>
        public static readonly WinUiFont BodyStrong = new WinUiFont(new FontFamily(uPhoto.Controls.FontFamilies.SegoeUI), 14f, FontWeights.SemiBold, FontStyle.Normal);

        public static readonly WinUiFont BodyLarge = new WinUiFont(new FontFamily(uPhoto.Controls.FontFamilies.SegoeUI), 18f, FontWeights.Normal, FontStyle.Normal);

        /// <summary>
        /// Title and TitleLarge are both SemiBold and differ only in size, 28 against 40.
        /// </summary>
        public static readonly WinUiFont Title = new WinUiFont(new FontFamily(uPhoto.Controls.FontFamilies.SegoeUI), 28f, FontWeights.SemiBold, FontStyle.Normal);

        public static readonly WinUiFont TitleLarge = new WinUiFont(new FontFamily(uPhoto.Controls.FontFamilies.SegoeUI), 40f, FontWeights.SemiBold, FontStyle.Normal);

        /// <summary>
        /// At 16, its size falls between Body (14) and BodyLarge (18).
        /// </summary>
        public static readonly WinUiFont Symbols = new WinUiFont(new FontFamily(uPhoto.Controls.FontFamilies.SegoeUISymbol), 16f, FontWeights.Normal, FontStyle.Normal);
    }
}
