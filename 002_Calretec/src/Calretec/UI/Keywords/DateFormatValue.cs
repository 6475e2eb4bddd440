/*
 * Turns named date formats into .NET custom format strings and renders dates with them. ToString
 * shows a preview of the current Format by applying it to a fixed sample date.
 */
using System;

namespace Calretec.UI.Keywords
{
    public class DateFormatValue
    {
        public string Format = "";

        public override string ToString()
        {
            return FormatDate(new DateTime(2009, 6, 15, 13, 45, 0), Format);
        }

        /// <summary>
        /// Only the two named keys are replaced; any other string is returned unchanged and used as
        /// a .NET format.
        /// </summary>
        public static string ToStandardFormat(string format)
        {
            string sv = format;

            if (format == "gmt date")
                sv = "ddd, dd MMM yyyy HH:mm:ss 'GMT'";

            if (format == "gmt date 822")
                sv = "ddd, dd MMM yyyy HH:mm zz";

            return sv;
        }

        public static string FormatDate(DateTime value, string format)
        {
            // A null or empty format falls back to the "gmt date 822" pattern.
            if (string.IsNullOrEmpty(format)) format = "gmt date 822";

            // This format is built by hand from day name, day and month. Under an English culture,
            // the sample date 15 June 2009 gives "Monday, 15 June".
            if (format == "gmt date 822+")
            {
                return value.ToString("dddd") + ", " + value.ToString("dd") + " " +
                value.ToString("MMMM");
            }

            return value.ToString(ToStandardFormat(format));
        }

        /// <summary>
        /// Same parts as "gmt date 822+" but with a comma after the day, so the sample date gives
        /// "Monday, 15, June".
        /// </summary>
        public static string FormatDateOnePhoto(DateTime value)
        {
            return value.ToString("dddd") + ", " + value.ToString("dd") + ", " +
                value.ToString("MMMM");
        }
    }
}
