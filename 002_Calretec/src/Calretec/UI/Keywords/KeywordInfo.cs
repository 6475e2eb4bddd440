/*
 * Orders keywords by their Keyword text using string.CompareTo. Comparing with null or with a
 * non-KeywordInfo object throws ArgumentException.
 */
using System;

namespace Calretec.UI.Keywords
{
    public class KeywordInfo : IComparable
    {
        public string Keyword;
        public KeywordBadgeType Badge;

        public int CompareTo(object obj)
        {
            if (!(obj is KeywordInfo))
                throw new ArgumentException();

            return Keyword.CompareTo(((KeywordInfo)obj).Keyword);
        }
    }
}
