namespace EvmeVik.Utilities.Extensions
{
    /// <summary>
    /// Tolerant comparisons of doubles written as extensions; the tolerance is DoubleUtilities'.
    /// </summary>
    public static class DoubleExtensions
    {
        public static bool IsDoubleEqual(this double value, double other)
        {
            return DoubleUtilities.IsDoublesEqual(value, other);
        }
    }
}
