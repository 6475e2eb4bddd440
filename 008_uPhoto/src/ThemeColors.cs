/*
 * Palette of System.Drawing colours held in public, writable instance fields, so each instance
 * starts with the same values and can be changed on its own.
 */
using System.Drawing;

internal sealed class ThemeColors
{
    public Color primaryBlue = Color.FromArgb(255, 36, 99, 191);

    /// <summary>
    /// The four-argument FromArgb takes alpha first: hoverBlue is 151 of 255 opaque, about 59%.
    /// </summary>
    public Color hoverBlue = Color.FromArgb(151, 44, 125, 224);

    /// <summary>
    /// With three arguments, alpha stays at 255, which is fully opaque.
    /// </summary>
    public Color textGray = Color.FromArgb(81, 81, 81);

    public Color shadowGray = Color.FromArgb(80, 81, 81, 81);

    public Color borderDarkGray = Color.FromArgb(128, 64, 64, 64);

    public Color white = Color.White;

    public Color lightBackground = Color.FromArgb(253, 253, 253);

    public Color selectionBlue = Color.RoyalBlue;

    public Color highlightWhite = Color.White;

    /// <summary>
    /// This overload keeps the red, green and blue of DarkGray and sets only the alpha to 120.
    /// </summary>
    public Color disabledGray = Color.FromArgb(120, Color.DarkGray);

    public Color mutedGray = Color.FromArgb(139, 139, 139);

    public Color darkText = Color.FromArgb(34, 34, 34);

    public Color panelWhite = Color.White;

    public Color overlayGray = Color.FromArgb(80, 65, 65, 65);

    public Color goldAccent = Color.Gold;

    public Color silverGray = Color.FromArgb(156, 156, 156);

    public Color surfaceWhite = Color.White;

    public Color greenAccent = Color.FromArgb(13, 133, 100);

    public Color purpleAccent = Color.FromArgb(124, 88, 196);

    public Color linkBlue = Color.FromArgb(46, 110, 205);
}
