using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Curves are equal when they join the same two points (either way round) along the same path.
    /// </summary>
    public class CurveComparer : IEqualityComparer<Curve>
    {
        private const double Tolerance = 1e-6;

        public bool Equals(Curve x, Curve y) => ReferenceEquals(x, y) || CurveUtils.IsCurvesEqualAnyDirection(x, y, Tolerance);

        // Equal curves may differ within the tolerance, so only their kind goes into the hash.
        public int GetHashCode(Curve obj) => obj.GetType().GetHashCode();
    }
}
