/*
 * Gives natural ("alphanumeric") ordering of items by their text. Compare turns both items into
 * strings, and CompareText walks them in parallel chunks. ReadChunk advances each index past one
 * run of all digits or all non-digits. The first unequal pair of chunks decides the order, and
 * descending negates it.
 */
using System;
using System.Collections.Generic;

namespace EvmeVik.Utilities.Comparers
{
    /// <summary>
    /// Natural order of the items' text: runs of digits compare by their number, so "A2" comes
    /// before "A10". With descending true the order is reversed. Null sorts first.
    /// </summary>
    public class AlphanumComparatorFast<T> : IComparer<T>
    {
        private readonly bool _descending;

        public AlphanumComparatorFast(bool descending)
        {
            _descending = descending;
        }

        public int Compare(T x, T y)
        {
            int result = CompareText(x?.ToString(), y?.ToString());
            return _descending ? -result : result;
        }

        private static int CompareText(string s1, string s2)
        {
            if (s1 == null || s2 == null)
            {
                // Two nulls are equal, and a lone null comes before any text.
                return s1 == null ? (s2 == null ? 0 : -1) : 1;
            }
            int i1 = 0;
            int i2 = 0;
            while (i1 < s1.Length && i2 < s2.Length)
            {
                string chunk1 = ReadChunk(s1, ref i1);
                string chunk2 = ReadChunk(s2, ref i2);
                int result;
                if (char.IsDigit(chunk1[0]) && char.IsDigit(chunk2[0]))
                {
                    // Leading zeros are trimmed, so the longer digit run is the larger number,
                    // with no parse and no overflow. For example, "007" against "12" becomes "7"
                    // against "12", and length 1 < 2 orders it first.
                    string n1 = chunk1.TrimStart('0');
                    string n2 = chunk2.TrimStart('0');
                    result = n1.Length != n2.Length ? n1.Length.CompareTo(n2.Length) : string.CompareOrdinal(n1, n2);
                }
                else
                {
                    // A digit run against letters, or letters against letters, falls back to
                    // culture-aware comparison.
                    result = string.Compare(chunk1, chunk2, StringComparison.CurrentCulture);
                }
                if (result != 0)
                {
                    return result;
                }
            }
            // With equal chunks so far, the string with characters left sorts last. For example,
            // "A1" before "A1b".
            return (s1.Length - i1).CompareTo(s2.Length - i2);
        }

        private static string ReadChunk(string s, ref int index)
        {
            int start = index;
            bool digit = char.IsDigit(s[index]);
            // The run ends at the string's end or where the character kind changes, so the chunk
            // is never empty.
            while (index < s.Length && char.IsDigit(s[index]) == digit)
            {
                index++;
            }
            return s.Substring(start, index - start);
        }
    }
}
