using System.Drawing;

namespace uPhoto.Controls
{
    /// <summary>
    /// Расширение структуры <see cref="Color"/>.
    /// </summary>
public static class ColorExtensions
    {
        /// <summary>
        /// Линейное интерполирование значения от одного к другому.
        /// </summary>
        /// <param name="start">Начальное значение.</param>
        /// <param name="end">Конечное значение.</param>
        /// <param name="amount">Процент в виде дроби интерполирования.</param>
        /// <returns>Интерполированное значение.</returns>
        public static float Lerp(this float start, float end, float amount)
        {
            // Amount is not clamped: 0 gives start, 1 gives end, and values outside that range
            // extrapolate past either end.
            var difference = end - start;
            var adjusted = difference * amount;
            return start + adjusted;
        }

        /// <summary>
        /// Линейное интерполирование цвета от одного к другому.
        /// </summary>
        /// <param name="colour">Исходный цвет.</param>
        /// <param name="to">Конечный цвет.</param>
        /// <param name="amount">Процент дроби интерполирования.</param>
        /// <returns>Интерполированный цвет.</returns>
        public static Color Lerp(this Color colour, Color to, float amount)
        {
            // start colours as lerp-able floats
            var sr = (float)colour.R;
            // Alpha is never read, so the result always comes out fully opaque whatever the
            // inputs' transparency.
            var sg = (float)colour.G;
            var sb = (float)colour.B;

            // end colours as lerp-able floats
            var er = (float)to.R;
            var eg = (float)to.G;
            var eb = (float)to.B;

            // lerp the colours to get the difference
            var r = (byte)Lerp(sr, er, amount);
            var g = (byte)Lerp(sg, eg, amount);
            // An amount outside 0 to 1 can push a channel past 0 to 255, and the byte cast then
            // yields an unchecked value instead of clamping.
            var b = (byte)Lerp(sb, eb, amount);

            // return the new colour
            var color = Color.FromArgb(r, g, b);
            return color;
        }
    }
}
