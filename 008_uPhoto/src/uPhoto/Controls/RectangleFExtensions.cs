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

        /// <summary>
        /// Turns a box given on the photo as shown back to the photo's own orientation within
        /// bounds: the turn of EXIF orientation 6 (a quarter turn clockwise) is undone by three
        /// quarters, 8 by one quarter, 3 by a half turn; other orientations leave it as it is.
        /// </summary>
        public static RectangleF Normalize(this RectangleF rect, RectangleF bounds, int orientation)
        {
            return GraphicProcessor.Geometry.RotateRectangle(rect, bounds, RotationOf(orientation == 6 ? 8 : orientation == 8 ? 6 : orientation));
        }

        /// <summary>The clockwise turn that shows a photo of this EXIF orientation upright.</summary>
        public static System.Windows.Media.Imaging.Rotation RotationOf(int orientation)
        {
            switch (orientation)
            {
                case 6:
                    return System.Windows.Media.Imaging.Rotation.Rotate90;
                case 3:
                    return System.Windows.Media.Imaging.Rotation.Rotate180;
                case 8:
                    return System.Windows.Media.Imaging.Rotation.Rotate270;
                default:
                    return System.Windows.Media.Imaging.Rotation.Rotate0;
            }
        }
    }
}
