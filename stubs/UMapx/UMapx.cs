// Stand-in for UMapx (a numerics and imaging library; not served here): only the members the
// program calls, doing the same small computations.
using System;
using System.Drawing;

namespace UMapx.Core
{
    public static class Matrice
    {
        /// <summary>The largest element of the array.</summary>
        public static float Max(float[] a)
        {
            if (a == null) throw new ArgumentNullException(nameof(a));
            if (a.Length == 0) throw new ArgumentException("The array is empty.", nameof(a));
            float max = a[0];
            for (int i = 1; i < a.Length; i++)
                if (a[i] > max) max = a[i];
            return max;
        }
    }
}

namespace UMapx.Imaging
{
    public static class Rectangles
    {
        /// <summary>The smallest square, centred on the rectangle, that holds it.</summary>
        public static Rectangle ToBox(Rectangle rectangle)
        {
            int side = Math.Max(rectangle.Width, rectangle.Height);
            int x = rectangle.X + (rectangle.Width - side) / 2;
            int y = rectangle.Y + (rectangle.Height - side) / 2;
            return new Rectangle(x, y, side, side);
        }
    }
}
