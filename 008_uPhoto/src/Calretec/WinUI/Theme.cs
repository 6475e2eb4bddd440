/*
 * Supplies fixed ARGB colours for the light or dark theme through one cached instance. Current
 * builds the instance on first read. Setting IsDark clears the cache, so the next read of Current
 * builds colours for the new theme. Each colour is chosen once in the constructor from the dark
 * flag, and the properties are read-only.
 */
using Windows.UI;

namespace Calretec.WinUI
{
    /// <summary>
    /// The colours the views draw with, named after the WinUI theme resources they stand for,
    /// with the Fluent default values of the light or the dark theme.
    /// </summary>
    public sealed class Theme
    {
        private static Theme current;

        /// <summary>
        /// Read only by the Current getter, so changing it takes effect on the next read of
        /// Current.
        /// </summary>
        private static bool isDark;

        /// <summary>
        /// True when the app runs with the dark theme; setting it switches Current.
        /// </summary>
        public static bool IsDark
        {
            get => isDark;
            set
            {
                isDark = value;
                // Clearing the cache is what makes a theme change visible. Without it, Current
                // would keep returning the colours of the old theme.
                current = null;
            }
        }

        public static Theme Current => current ??= new Theme(isDark);

        private Theme(bool dark)
        {
            // This accent is the same in both themes and is used only for the selected-text
            // background.
            Color accent = Color.FromArgb(255, 0, 120, 212);
            // The accent fills and accent text use this shade, which is lighter in the dark theme
            // so it contrasts with dark surfaces.
            Color accentText = dark ? Color.FromArgb(255, 96, 205, 255) : Color.FromArgb(255, 0, 95, 184);

            AccentFillColorDefaultBrush = accentText;
            // Same colour as accentText at alpha 230 of 255, about 90% opaque. In the dark theme
            // this gives (230, 96, 205, 255).
            AccentFillColorSecondaryBrush = Color.FromArgb(230, accentText.R, accentText.G, accentText.B);
            AccentFillColorSelectedTextBackgroundBrush = accent;
            AccentTextFillColorTertiaryBrush = accentText;
            // Text on an accent fill is black in the dark theme and white in the light one, the
            // opposite of normal text.
            TextOnAccentFillColorPrimaryBrush = dark ? Color.FromArgb(255, 0, 0, 0) : Color.FromArgb(255, 255, 255, 255);

            TextFillColorPrimaryBrush = dark ? Color.FromArgb(255, 255, 255, 255) : Color.FromArgb(228, 0, 0, 0);
            TextFillColorSecondaryBrush = dark ? Color.FromArgb(197, 255, 255, 255) : Color.FromArgb(158, 0, 0, 0);

            // In the dark theme the control fills are white at low alpha (15 of 255), which
            // lightens whatever lies beneath them.
            ControlFillColorDefaultBrush = dark ? Color.FromArgb(15, 255, 255, 255) : Color.FromArgb(179, 255, 255, 255);
            ControlFillColorSecondaryBrush = dark ? Color.FromArgb(21, 255, 255, 255) : Color.FromArgb(128, 249, 249, 249);
            ControlFillColorTertiaryBrush = dark ? Color.FromArgb(8, 255, 255, 255) : Color.FromArgb(77, 249, 249, 249);
            ControlStrokeColorDefaultBrush = dark ? Color.FromArgb(18, 255, 255, 255) : Color.FromArgb(15, 0, 0, 0);

            SolidBackgroundFillColorBaseBrush = dark ? Color.FromArgb(255, 32, 32, 32) : Color.FromArgb(255, 243, 243, 243);
            SolidBackgroundFillColorSecondaryBrush = dark ? Color.FromArgb(255, 28, 28, 28) : Color.FromArgb(255, 238, 238, 238);
            SolidBackgroundFillColorTertiaryBrush = dark ? Color.FromArgb(255, 40, 40, 40) : Color.FromArgb(255, 249, 249, 249);
            SolidBackgroundFillColorQuarternaryBrush = dark ? Color.FromArgb(255, 44, 44, 44) : Color.FromArgb(255, 255, 255, 255);
        }

        /// <summary>
        /// Despite the Brush suffix, each of these properties holds a Color, not a brush.
        /// </summary>
        public Color AccentFillColorDefaultBrush { get; }

        public Color AccentFillColorSecondaryBrush { get; }

        public Color AccentFillColorSelectedTextBackgroundBrush { get; }

        public Color AccentTextFillColorTertiaryBrush { get; }

        public Color TextOnAccentFillColorPrimaryBrush { get; }

        public Color TextFillColorPrimaryBrush { get; }

        public Color TextFillColorSecondaryBrush { get; }

        public Color ControlFillColorDefaultBrush { get; }

        public Color ControlFillColorSecondaryBrush { get; }

        public Color ControlFillColorTertiaryBrush { get; }

        public Color ControlStrokeColorDefaultBrush { get; }

        public Color SolidBackgroundFillColorBaseBrush { get; }

        public Color SolidBackgroundFillColorSecondaryBrush { get; }

        public Color SolidBackgroundFillColorTertiaryBrush { get; }

        public Color SolidBackgroundFillColorQuarternaryBrush { get; }
    }
}
