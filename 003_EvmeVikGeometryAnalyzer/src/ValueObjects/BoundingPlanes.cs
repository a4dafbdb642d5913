using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// The six planes that bound an element: left/right, bottom/top and front/back. A plane that
    /// is not known is null.
    /// </summary>
    public class BoundingPlanes
    {
        private const double Tolerance = 1e-6;

        public BoundingPlanes(Plane left, Plane right, Plane top, Plane bottom, Plane front, Plane back)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Front = front;
            Back = back;
        }

        public Plane Left { get; set; }
        public Plane Right { get; set; }
        public Plane Top { get; set; }
        public Plane Bottom { get; set; }
        public Plane Front { get; set; }
        public Plane Back { get; set; }

        private IEnumerable<Plane> All => new[] { Left, Right, Top, Bottom, Front, Back }.Where(p => p != null);

        private IEnumerable<Tuple<Plane, Plane>> Pairs => new[]
        {
            Tuple.Create(Left, Right), Tuple.Create(Bottom, Top), Tuple.Create(Front, Back)
        }.Where(p => p.Item1 != null && p.Item2 != null);

        /// <summary>
        /// The plane whose normal is the given vector; when inAnyDirection, also one whose normal
        /// is its opposite. Null when none is.
        /// </summary>
        public Plane FindPlaneByNormal(XYZ normal, bool inAnyDirection)
        {
            return All.FirstOrDefault(p => p.Normal.IsAlmostEqualTo(normal.Normalize(), Tolerance)) ??
                   (inAnyDirection ? All.FirstOrDefault(p => p.Normal.IsAlmostEqualTo(normal.Normalize().Negate(), Tolerance)) : null);
        }

        /// <summary>
        /// The plane nearest the point.
        /// </summary>
        public Plane FindNearestPlaneToPoint(XYZ point)
        {
            return All.OrderBy(p => Math.Abs(p.Normal.Normalize().DotProduct(point - p.Origin))).FirstOrDefault();
        }

        /// <summary>
        /// True when the point lies between the two planes of every known pair; with precision,
        /// points up to the precision outside still count as inside.
        /// </summary>
        public bool IsPointInside(XYZ point, bool withPrecision, double precision)
        {
            double tolerance = withPrecision ? precision : 0;
            foreach (var pair in Pairs)
            {
                XYZ n = pair.Item1.Normal.Normalize();
                double distance = n.DotProduct(point - pair.Item1.Origin);
                double span = n.DotProduct(pair.Item2.Origin - pair.Item1.Origin);
                if (distance < Math.Min(0, span) - tolerance || distance > Math.Max(0, span) + tolerance)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The four corners where left/right and bottom/top meet the plane, in the order
        /// bottom-left, top-left, top-right, bottom-right; null when a plane is missing or they do
        /// not meet.
        /// </summary>
        public List<XYZ> GetCornerPointsOfPlanesIntersectingPlane(Plane plane)
        {
            if (Left == null || Right == null || Top == null || Bottom == null || plane == null)
                return null;
            var corners = new List<XYZ>
            {
                ThreePlanesPoint(Left, Bottom, plane),
                ThreePlanesPoint(Left, Top, plane),
                ThreePlanesPoint(Right, Top, plane),
                ThreePlanesPoint(Right, Bottom, plane)
            };
            return corners.Any(c => c == null) ? null : corners;
        }

        /// <summary>
        /// For a cut on the given plane, the two planes at its sides: left/right for a top,
        /// bottom, front or back plane, bottom/top for a left or right plane.
        /// </summary>
        public void FindLeftRightSidePlanesForCutPossition(Plane plane, out Plane left, out Plane right)
        {
            bool isSide = ReferenceEquals(plane, Left) || ReferenceEquals(plane, Right);
            left = isSide ? Bottom : Left;
            right = isSide ? Top : Right;
        }

        private static XYZ ThreePlanesPoint(Plane a, Plane b, Plane c)
        {
            XYZ n1 = a.Normal.Normalize(), n2 = b.Normal.Normalize(), n3 = c.Normal.Normalize();
            double d1 = n1.DotProduct(a.Origin), d2 = n2.DotProduct(b.Origin), d3 = n3.DotProduct(c.Origin);
            double determinant = n1.DotProduct(n2.CrossProduct(n3));
            if (Math.Abs(determinant) < Tolerance)
                return null;
            return (n2.CrossProduct(n3) * d1 + n3.CrossProduct(n1) * d2 + n1.CrossProduct(n2) * d3) / determinant;
        }
    }
}
