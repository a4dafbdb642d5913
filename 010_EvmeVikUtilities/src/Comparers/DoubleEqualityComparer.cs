using System.Collections.Generic;

namespace EvmeVik.Utilities.Comparers
{
    /// <summary>
    /// Doubles are equal within DoubleUtilities' tolerance. All values share one hash code, since
    /// values equal within a tolerance cannot be hashed apart.
    /// </summary>
    public class DoubleEqualityComparer : IEqualityComparer<double>
    {
        public bool Equals(double x, double y)
        {
            return DoubleUtilities.IsDoublesEqual(x, y);
        }

        public int GetHashCode(double value)
        {
            return 0;
        }
    }
}
