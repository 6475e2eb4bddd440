using System.Drawing;

namespace uPhoto.Controls
{
    public static class RectangleFExtensions
    {
        public static float Square(this RectangleF rect)
        {
            return rect.Width * rect.Height;
        }

        /// <summary>
        /// Integer halving puts an odd-sized square one pixel up and left of true centre; pixels 5
        /// at (10,10) gives (8,8,5,5).
        /// </summary>
        public static Rectangle Zoom(this Point point, int pixels)
        {
            return new Rectangle(point.X - pixels / 2, point.Y - pixels / 2, pixels, pixels);
        }
    }
}
