/*
 * Drops control characters from a string.
 */
namespace uStorage
{
    public static class StringExtensions
    {
        public static string CleanNonAscii(this string str)
        {
            string res = string.Empty;
            char a;

            for (int i = 0; i < str.Length; i++)
            {
                a = str[i];

                // Keeps every character with code 32 or above, e.g. "a\tb" becomes "ab".
                if (a >= 32)
                    res += a;
            }

            return res;
        }
    }
}
