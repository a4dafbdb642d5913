using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry.Comparers
{
    /// <summary>
    /// Points are equal when every coordinate differs by no more than the tolerance.
    /// </summary>
    public class PointEqualityComparer : IEqualityComparer<XYZ>
    {
        private readonly double _tolerance;

        public PointEqualityComparer(double tolerance = 1e-6)
        {
            _tolerance = tolerance;
        }

        public bool Equals(XYZ x, XYZ y)
        {
            if (ReferenceEquals(x, y))
                return true;
            return PointUtils.IsTwoPointsEqualByDoubleComparison(x, y, _tolerance);
        }

        /// <summary>
        /// Points within the tolerance may fall into neighbouring cells, so all points hash alike
        /// and Equals decides.
        /// </summary>
        public int GetHashCode(XYZ obj)
        {
            return 0;
        }
    }
}
