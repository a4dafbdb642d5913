using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality
{
    /// <summary>
    /// Lines are equal when their paths projected onto the plane are the same (ends in either
    /// order), so lines that differ only in height count as one.
    /// </summary>
    public class LineOnPlanePathEqualityComparer : IEqualityComparer<Line>
    {
        private const double Tolerance = 1e-6;
        private readonly Plane _plane;

        public LineOnPlanePathEqualityComparer(Plane plane)
        {
            _plane = plane;
        }

        public bool Equals(Line line1, Line line2)
        {
            XYZ a1 = Project(line1.GetEndPoint(0)), b1 = Project(line1.GetEndPoint(1));
            XYZ a2 = Project(line2.GetEndPoint(0)), b2 = Project(line2.GetEndPoint(1));
            return a1.IsAlmostEqualTo(a2, Tolerance) && b1.IsAlmostEqualTo(b2, Tolerance) ||
                   a1.IsAlmostEqualTo(b2, Tolerance) && b1.IsAlmostEqualTo(a2, Tolerance);
        }

        /// <summary>
        /// The projected midpoint, rounded: equal paths share it.
        /// </summary>
        public int GetHashCode(Line line)
        {
            XYZ middle = (Project(line.GetEndPoint(0)) + Project(line.GetEndPoint(1))) / 2;
            return Math.Round(middle.X, 4).GetHashCode() ^ Math.Round(middle.Y, 4).GetHashCode() * 31 ^ Math.Round(middle.Z, 4).GetHashCode() * 17;
        }

        private XYZ Project(XYZ point) => _plane.PointProjectionOnPlane(point);
    }
}
