/*
 * Loads the bundled TrueType fonts from the application's Resource folder and builds fonts and
 * geometry sized for the screen DPI. Init registers font files with GDI for this process and adds
 * the icon fonts to a private collection. The DPI and its ratio to 96 are read once and cached in
 * static fields. Every scaling helper and most GetFont overloads derive sizes from that ratio:
 * they shrink font sizes by default and enlarge points, sizes and integers.
 */
using Calretec.Platform.Win;
using Calretec.WinUI;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;


namespace uPhoto.Controls
{
    public class FontManager
    {
        /// <summary>
        /// Win32 call that adds a font file to the font table; Init passes flag 0x10 (FR_PRIVATE),
        /// so the font is visible only to this process.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "AddFontResourceEx", CharSet = CharSet.Unicode)]

        private static extern int AddFontResourceEx(string lpFileName, uint fl, IntPtr pdv);
        /// <summary>
        /// Both caches use 0 to mean not yet computed, so if the lookup ever yields 0 it is simply
        /// repeated on the next read.
        /// </summary>
        private static float _dpi = 0;
        private static float _dpiScaleFactor = 0;
        /// <summary>
        /// Paths are built once, at type initialization, relative to the executable's folder.
        /// </summary>
        public static string SegoeTtfPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resource/SegoeUI.ttf");
        public static string PhotosTtfPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resource/Photos.ttf");
        public static string PaintIconsTtfPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resource/PaintIcons.ttf");
        public static string XboxIconsTtfPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resource/XboxIcons.ttf");
        public static string XboxV2IconsTtfPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resource/XboxControllerV2.ttf");
        public static string FluentSystemIconsTtfPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resource/FluentSystemIcon.ttf");


        /// <summary>
        /// Copies of the same fonts under Resource/Windows; Init does not load these.
        /// </summary>
        public static string PhotosTtfWinUI = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resource/Windows/Photos.ttf");
        public static string PaintIconsTtfWinUI = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resource/Windows/PaintIcons.ttf");
        public static string XboxIconsTtfWinUI = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resource/Windows/XboxIcons.ttf");
        public static string XboxV2IconsTtfWinUI = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resource/Windows/XboxControllerV2.ttf");
        public static string FluentSystemIconsTtfWinUI = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resource/Windows/FluentSystemIcon.ttf");

        /// <summary>
        /// Static for the process lifetime, so files added by Init stay loaded.
        /// </summary>
        private static readonly PrivateFontCollection _fontCollection = new PrivateFontCollection();

        public static float DPI
        {
            get
            {
                // Queried only on first access; later reads return the cached value.
                if (_dpi == 0)
                {
                    _dpi = GDI.GetDPI();
                }

                return _dpi;
            }
        }
        public static float DPIScaleFactor
        {
            get
            {
                if (_dpiScaleFactor == 0)
                {
                    // 96 is the baseline Windows DPI, so 144 DPI gives 1.5 and 96 gives 1.0.
                    _dpiScaleFactor = DPI / 96;
                }

                return _dpiScaleFactor;
            }
        }

        /// <summary>
        /// Convert.ToInt32 rounds to nearest with ties to even: at factor 1.5, 10 becomes 15 and 3
        /// becomes 4, because 4.5 rounds down.
        /// </summary>
        public static int ScaleInteger(int a) => Convert.ToInt32(a * DPIScaleFactor);
        public static Point ScalePoint(Point point) => new Point(
            Convert.ToInt32(point.X * DPIScaleFactor),
            Convert.ToInt32(point.Y * DPIScaleFactor)
            );

        public static Size ScaleSize(Size size) => new Size(
            Convert.ToInt32(size.Width * DPIScaleFactor),
            Convert.ToInt32(size.Height * DPIScaleFactor)
            );

        /// <summary>
        /// ScaleDown divides by the factor, ScaleUp multiplies and NoScale keeps the size; at
        /// factor 1.5 a 12 pt request becomes 8 or 18 pt.
        /// </summary>
        private static float scaleFontSize(float size, FontScale scale)
        {
            switch (scale)
            {
                case FontScale.ScaleDown:
                    return (float)size / DPIScaleFactor;

                case FontScale.ScaleUp:
                    return (float)(size * DPIScaleFactor);

                default:
                    return size;

            }
        }

        /// <summary>
        /// The size overloads default to ScaleDown, so on a high-DPI screen callers get a smaller
        /// em size unless they pass another FontScale.
        /// </summary>
        public static System.Drawing.Font GetFont(string typefaceName, float size, System.Drawing.FontStyle style, FontScale scale = FontScale.ScaleDown) => new System.Drawing.Font(typefaceName, scaleFontSize(size, scale), style);

        public static System.Drawing.Font GetFont(string typefaceName, float size, FontScale scale = FontScale.ScaleDown) => GetFont(typefaceName, size, 0, scale);

        /// <summary>
        /// Always multiplies by the factor; this overload offers no FontScale choice.
        /// </summary>
        public static Calretec.WinUI.WinUiFont GetFont(Calretec.WinUI.WinUiFont font)
        {
            return new Calretec.WinUI.WinUiFont(font.Family, font.Size * DPIScaleFactor, font.Weight, font.Style);
        }
        /// <summary>
        /// Only the style changes; the size is copied unscaled.
        /// </summary>
        public static System.Drawing.Font GetFont(System.Drawing.Font font, System.Drawing.FontStyle style)
        {
            return new System.Drawing.Font(font, style);
        }
        public static System.Drawing.Font GetFont(System.Drawing.FontFamily fontFamily, float size, FontScale scale = FontScale.ScaleDown) => new System.Drawing.Font(fontFamily, scaleFontSize(size, scale));

        /// <summary>
        /// Keeps the unit, GDI character set and vertical flag of the source font and rescales only
        /// its size.
        /// </summary>
        public static System.Drawing.Font GetFont(System.Windows.Forms.Control control, FontScale scale = FontScale.ScaleDown) => new Font(control.Font.FontFamily, scaleFontSize(control.Font.Size, scale), control.Font.Style, control.Font.Unit, control.Font.GdiCharSet, control.Font.GdiVerticalFont);
        public static System.Drawing.Font GetFont(System.Drawing.Font font, FontScale scale = FontScale.ScaleDown) => new Font(font.FontFamily, scaleFontSize(font.Size, scale), font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        /// <summary>
        /// Passes NoScale, so emSize is used as given even though it goes through scaleFontSize.
        /// </summary>
        public static System.Drawing.Font GetFont(string familyName, float emSize, System.Drawing.FontStyle style, System.Drawing.GraphicsUnit unit, byte gdiCharSet) => new System.Drawing.Font(familyName, scaleFontSize(emSize, FontScale.NoScale), style, unit, gdiCharSet);

        public static void Init()
        {
            // Any failure, such as a missing file, stops the remaining registrations at that point
            // and is swallowed, so the app keeps running with fewer fonts.
            try
            {
                var families = System.Windows.Media.Fonts.GetFontFamilies(new Uri(SegoeTtfPath));
                AddFontResourceEx(SegoeTtfPath, 0x10, IntPtr.Zero);
                var families2 = System.Windows.Media.Fonts.GetFontFamilies(new Uri(PhotosTtfPath));
                AddFontResourceEx(PhotosTtfPath, 0x10, IntPtr.Zero);
                var families3 = System.Windows.Media.Fonts.GetFontFamilies(new Uri(PaintIconsTtfPath));
                AddFontResourceEx(PaintIconsTtfPath, 0x10, IntPtr.Zero);
                var families4 = System.Windows.Media.Fonts.GetFontFamilies(new Uri(FluentSystemIconsTtfPath));
                AddFontResourceEx(FluentSystemIconsTtfPath, 0x10, IntPtr.Zero);

                // The private collection takes the icon fonts, including both Xbox sets, which are
                // not registered with GDI above; SegoeUI is registered only with GDI.
                _fontCollection.AddFontFile(PhotosTtfPath);
                _fontCollection.AddFontFile(PaintIconsTtfPath);
                _fontCollection.AddFontFile(XboxIconsTtfPath);
                _fontCollection.AddFontFile(XboxV2IconsTtfPath);
                _fontCollection.AddFontFile(FluentSystemIconsTtfPath);
            }
            catch { }
        }
    }

    /// <summary>
    /// Chooses how scaleFontSize treats a requested size: unchanged, multiplied by DPIScaleFactor
    /// or divided by it.
    /// </summary>
    public enum FontScale
    {
        NoScale,
        ScaleUp,
        ScaleDown
    }

}
