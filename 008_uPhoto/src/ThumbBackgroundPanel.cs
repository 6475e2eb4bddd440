/*
 * Panel that paints only a flat gray background for the thumbnail viewer. The constructor reads
 * one intensity setting into all three color channels, then sets custom, double-buffered painting
 * styles. OnPaint clears the surface to that color, or to Gray in the designer.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using static uCoreServices.Settings;

internal sealed partial class ThumbBackgroundPanel : UserControl
{
    /// <summary>
    /// The background color.
    /// </summary>
    private Color backgroundColor;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Initializes a new instance of the <see cref="ThumbBackgroundPanel"/> class.
    /// </summary>
    public ThumbBackgroundPanel()
    {
        // The same value in red, green and blue gives a gray, so an intensity of 40 gives
        // (40,40,40). FromArgb throws if the value is outside 0 to 255. The value is read only
        // once, so a later setting change shows only in a new panel.
        backgroundColor = Color.FromArgb(
            ProjectSettings.ThumbViewer.BackgroundIntensity,
            ProjectSettings.ThumbViewer.BackgroundIntensity,
            ProjectSettings.ThumbViewer.BackgroundIntensity);

        InitializeComponent();
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        // ResizeRedraw repaints the whole control on every resize, not just the newly exposed
        // strip.
        SetStyle(ControlStyles.ResizeRedraw, true);
        // With Opaque the background is not erased before OnPaint, which needs no erase since it
        // clears every pixel itself.
        SetStyle(ControlStyles.Opaque, true);
        SetStyle(ControlStyles.DoubleBuffer, true);
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        DoubleBuffered = true;
        UpdateStyles();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // In the designer the settings-based color is skipped and plain gray is drawn instead.
        if (DesignMode)
        {
            e.Graphics.Clear(Color.Gray);
            e.Graphics.Flush();
            return;
        }

        // These modes affect only later drawing on this Graphics, because Clear fills the surface
        // regardless of them.
        e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
        e.Graphics.InterpolationMode = InterpolationMode.Default;
        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        e.Graphics.Clear(backgroundColor);
        e.Graphics.Flush();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}
