using System.Drawing;
using System.Windows.Media.Imaging;

namespace GraphicProcessor;

/// <summary>
/// Rectangle arithmetic for face boxes.
/// </summary>
public static class Geometry
{
    /// <summary>
    /// Where rect lies after its bounds are turned clockwise by rotation; the result is in the
    /// turned bounds, which keep the same top-left corner (a quarter turn swaps their sides).
    /// </summary>
    public static RectangleF RotateRectangle(RectangleF rect, RectangleF bounds, Rotation rotation)
    {
        switch (rotation)
        {
            case Rotation.Rotate90:
                return new RectangleF(bounds.X + (bounds.Bottom - rect.Bottom), bounds.Y + (rect.X - bounds.X), rect.Height, rect.Width);
            case Rotation.Rotate180:
                return new RectangleF(bounds.X + (bounds.Right - rect.Right), bounds.Y + (bounds.Bottom - rect.Bottom), rect.Width, rect.Height);
            case Rotation.Rotate270:
                return new RectangleF(bounds.X + (rect.Y - bounds.Y), bounds.Y + (bounds.Right - rect.Right), rect.Height, rect.Width);
            default:
                return rect;
        }
    }
}
