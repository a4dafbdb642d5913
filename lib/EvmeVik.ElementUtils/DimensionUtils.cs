using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Reads the segments of dimensions.
    /// </summary>
    public static class DimensionUtils
    {
        private const double Tolerance = 1e-9;

        /// <summary>
        /// True when a segment (or a one-segment dimension) measures less than nothing.
        /// </summary>
        public static bool HasMinusSegments(this Dimension dimension)
        {
            if (dimension.NumberOfSegments == 0)
                return dimension.Value < -Tolerance;
            return dimension.Segments.Cast<DimensionSegment>().Any(s => s.Value < -Tolerance);
        }

        /// <summary>
        /// The index of the last segment that measures anything; -1 when none does.
        /// </summary>
        public static int GetLastIndexOfNonZeroSegment(this Dimension dimension)
        {
            DimensionSegmentArray segments = dimension.Segments;
            for (int i = segments.Size - 1; i >= 0; i--)
                if (segments.get_Item(i).Value > Tolerance)
                    return i;
            return -1;
        }
    }
}
