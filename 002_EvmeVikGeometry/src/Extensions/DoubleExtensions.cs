namespace EvmeVik.Geometry.Extensions
{
    /// <summary>
    /// Tolerant comparisons of lengths (feet).
    /// </summary>
    public static class DoubleExtensions
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// Less than the other value, or equal within the tolerance.
        /// </summary>
        public static bool IsLesOrEqual(this double value, double other)
        {
            return value < other || System.Math.Abs(value - other) <= Tolerance;
        }

        /// <summary>
        /// Less than the other value by more than the tolerance.
        /// </summary>
        public static bool IsLessAndNotEqual(this double value, double other)
        {
            return value < other - Tolerance;
        }
    }
}
