/*
 * Sorts shell items by their Text in natural order. CompareNames walks both names in step: each
 * pair of digit runs is compared by numeric value, and every other character is compared singly,
 * ignoring case under the current culture. Null names sort first.
 */
using System;
using System.Collections.Generic;

namespace Calretec.Platform.Shell
{
    /// <summary>
    /// Orders shell items by name the way Explorer does: runs of digits by their value, so that
    /// "IMG_2" comes before "IMG_10"; other characters without regard to case.
    /// </summary>
    public sealed class NaturalFileInfoComparer : IComparer<ShellItem>
    {
        public static void SortFiles(List<ShellItem> items)
        {
            items.Sort(new NaturalFileInfoComparer());
        }

        public int Compare(ShellItem x, ShellItem y)
        {
            return CompareNames(x?.Text, y?.Text);
        }

        private static int CompareNames(string a, string b)
        {
            if (a == null || b == null)
            {
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            int i = 0;
            int j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int startA = i;
                    int startB = j;
                    while (i < a.Length && char.IsDigit(a[i]))
                    {
                        i++;
                    }
                    while (j < b.Length && char.IsDigit(b[j]))
                    {
                        j++;
                    }
                    // Leading zeros are dropped, so "007" and "7" compare equal and the scan goes
                    // on past them.
                    string numberA = a.Substring(startA, i - startA).TrimStart('0');
                    string numberB = b.Substring(startB, j - startB).TrimStart('0');
                    // Once the zeros are gone, a longer run is a larger number, so "10" beats "9"
                    // on length alone. Runs of any length compare without parsing.
                    int result = numberA.Length != numberB.Length ? numberA.Length.CompareTo(numberB.Length) : string.CompareOrdinal(numberA, numberB);
                    if (result != 0)
                    {
                        return result;
                    }
                }
                else
                {
                    int result = string.Compare(a, i, b, j, 1, StringComparison.CurrentCultureIgnoreCase);
                    if (result != 0)
                    {
                        return result;
                    }
                    i++;
                    j++;
                }
            }
            // When one name runs out, the one with characters left sorts after, so "IMG" comes
            // before "IMG_2".
            return (a.Length - i).CompareTo(b.Length - j);
        }
    }
}
