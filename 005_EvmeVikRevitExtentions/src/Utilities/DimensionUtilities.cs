using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Utilities
{
    public static class DimensionUtilities
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// True when the dimension has more than one segment and all segments measure the same.
        /// </summary>
        public static bool AreDimesionSegmentsEqual(Dimension dimension)
        {
            if (dimension == null || dimension.NumberOfSegments < 2)
                return false;
            List<double?> values = dimension.Segments.Cast<DimensionSegment>().Select(x => x.Value).ToList();
            if (values.Any(x => !x.HasValue))
                return false;
            return values.All(x => Math.Abs(x.Value - values[0].Value) < Tolerance);
        }
    }
}
