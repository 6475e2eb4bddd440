using System.Drawing;

// Used by frmMoveTo's list of targets.

/// <summary>The move dialog's target thumbnails.</summary>
internal static class mo
{
    /// <summary>
    /// The thumbnail, already sized in screen pixels (FontManager.ScaleInteger), gets the screen's
    /// resolution, so that Graphics.DrawImage(image, x, y) draws it at its pixel size.
    /// </summary>
    internal static void SetScreenResolution(Bitmap thumbnail)
    {
        float dpi = 96f * uPhoto.Controls.FontManager.DPIScaleFactor;
        thumbnail.SetResolution(dpi, dpi);
    }
}
