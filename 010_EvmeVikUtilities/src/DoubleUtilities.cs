using System;

namespace EvmeVik.Utilities
{
    /// <summary>
    /// Comparisons of doubles within a tolerance. Lengths in the Revit API are in feet, so the
    /// default tolerance is far below any length the tools place.
    /// </summary>
    public static class DoubleUtilities
    {
        public const double Tolerance = 1e-6;

        public static bool IsDoublesEqual(this double first, double second)
        {
            return IsDoublesEqual(first, second, Tolerance);
        }

        public static bool IsDoublesEqual(this double first, double second, double tolerance)
        {
            return Math.Abs(first - second) <= tolerance;
        }

        /// <summary>
        /// first is less than second, or equal within the tolerance.
        /// </summary>
        public static bool IsLessOrEqual(double first, double second)
        {
            return first < second || IsDoublesEqual(first, second);
        }

        /// <summary>
        /// first is more than second, or equal within the tolerance.
        /// </summary>
        public static bool IsMoreOrEqual(this double first, double second)
        {
            return first > second || IsDoublesEqual(first, second);
        }

        /// <summary>
        /// first is more than second by more than the tolerance.
        /// </summary>
        public static bool IsMoreAndNotEqual(double first, double second)
        {
            return first > second && !IsDoublesEqual(first, second);
        }
    }
}
