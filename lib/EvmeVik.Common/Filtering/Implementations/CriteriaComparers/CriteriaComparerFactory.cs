/*
 * Builds fresh lists of named comparers for text and numeric filter values. Text criteria compare
 * both operands as invariant-culture strings. Number criteria turn both operands into doubles and
 * test their difference against a tolerance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using EvmeVik.Common.Filtering.Interfaces;

namespace EvmeVik.Common.Filtering.Implementations.CriteriaComparers
{
    /// <summary>
    /// The criterias offered for text values and for numbers. Text is compared ignoring case; an
    /// item without a value (null) matches only "does not equal" and "does not contain".
    /// </summary>
    public static class CriteriaComparerFactory
    {
        /// <summary>
        /// E.g. 2.0 and 2.0000000001 differ by 1e-10, so they are Equal and neither is Greater than
        /// the other.
        /// </summary>
        private const double Tolerance = 1e-9;

        public static List<ICriteriaComparer<object>> GetTextCriterias()
        {
            return new List<ICriteriaComparer<object>>
            {
                new CriteriaComparer<object>("Equals", "Equals", (v, c) => v != null && string.Equals(Text(v), Text(c), StringComparison.OrdinalIgnoreCase)),
                new CriteriaComparer<object>("Does not equal", "NotEquals", (v, c) => v == null || !string.Equals(Text(v), Text(c), StringComparison.OrdinalIgnoreCase)),
                new CriteriaComparer<object>("Contains", "Contains", (v, c) => v != null && Text(v).IndexOf(Text(c), StringComparison.OrdinalIgnoreCase) >= 0),
                new CriteriaComparer<object>("Does not contain", "NotContains", (v, c) => v == null || Text(v).IndexOf(Text(c), StringComparison.OrdinalIgnoreCase) < 0),
                new CriteriaComparer<object>("Begins with", "BeginsWith", (v, c) => v != null && Text(v).StartsWith(Text(c), StringComparison.OrdinalIgnoreCase)),
                new CriteriaComparer<object>("Ends with", "EndsWith", (v, c) => v != null && Text(v).EndsWith(Text(c), StringComparison.OrdinalIgnoreCase))
            };
        }

        /// <summary>
        /// A value or criteria that is not a number makes every criterion false except Does not
        /// equal, which negates Equals and so is true.
        /// </summary>
        public static List<ICriteriaComparer<object>> GetNumberCriterias()
        {
            // Each test sees d = value - criteria; e.g. 5 against 3 gives d = 2, so Greater and
            // Greater or equal hold.
            return new List<ICriteriaComparer<object>>
            {
                new CriteriaComparer<object>("Equals", "Equals", (v, c) => Compare(v, c, d => Math.Abs(d) < Tolerance)),
                new CriteriaComparer<object>("Does not equal", "NotEquals", (v, c) => !Compare(v, c, d => Math.Abs(d) < Tolerance)),
                new CriteriaComparer<object>("Greater than", "Greater", (v, c) => Compare(v, c, d => d >= Tolerance)),
                new CriteriaComparer<object>("Greater or equal", "GreaterOrEqual", (v, c) => Compare(v, c, d => d > -Tolerance)),
                new CriteriaComparer<object>("Less than", "Less", (v, c) => Compare(v, c, d => d <= -Tolerance)),
                new CriteriaComparer<object>("Less or equal", "LessOrEqual", (v, c) => Compare(v, c, d => d < Tolerance))
            };
        }

        private static string Text(object value)
        {
            // Invariant culture keeps number text the same on every machine, e.g. 1.5 becomes
            // "1.5" rather than "1,5".
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>
        /// Applies test to value minus criteria; false when either is not a number.
        /// </summary>
        private static bool Compare(object value, object criteria, Func<double, bool> test)
        {
            // The patterns match only non-null results, so test runs only when both operands
            // parse.
            return Number(value) is double v && Number(criteria) is double c && test(v - c);
        }

        private static double? Number(object value)
        {
            // Only double, int and parseable strings count; any other type, e.g. long or float,
            // gives null.
            switch (value)
            {
                case double d: return d;
                case int i: return i;
                // Commas become dots before invariant parsing, so "3,5" and "3.5" both give 3.5.
                case string s when double.TryParse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double parsed): return parsed;
                default: return null;
            }
        }
    }
}
