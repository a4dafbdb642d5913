using System;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Tolerant checks of single values (lengths in feet, ratios).
    /// </summary>
    public static class NumberUtils
    {
        private const double Tolerance = 1e-6;

        public static bool IsZero(this double value)
        {
            return Math.Abs(value) <= Tolerance;
        }

        /// <summary>
        /// The cosine of the angle, or 1 where it is zero (a right angle), so it can be divided by.
        /// </summary>
        public static double SafeCos(this double angle)
        {
            double cos = Math.Cos(angle);
            return cos.IsZero() ? 1 : cos;
        }

        /// <summary>
        /// The sine of the angle, or 1 where it is zero.
        /// </summary>
        public static double SafeSin(this double angle)
        {
            double sin = Math.Sin(angle);
            return sin.IsZero() ? 1 : sin;
        }

        public static bool IsMoreThenZero(this double value)
        {
            return value > Tolerance;
        }

        /// <summary>
        /// True when the value lies between the bounds, either bound included (within the
        /// tolerance), whichever of them is the smaller.
        /// </summary>
        public static bool IsBetween(this double value, double bound1, double bound2)
        {
            double low = Math.Min(bound1, bound2), high = Math.Max(bound1, bound2);
            return value >= low - Tolerance && value <= high + Tolerance;
        }
    }
}
