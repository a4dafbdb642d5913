using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Moves, compares, sorts and picks points.
    /// </summary>
    public static class PointUtils
    {
        private const double Tolerance = 1e-6;

        public static XYZ GetMiddlePoint(this XYZ point1, XYZ point2)
        {
            return (point1 + point2) / 2;
        }

        /// <summary>
        /// The centre of the box around the points; null for no points.
        /// </summary>
        public static XYZ GetMiddlePoint(this IEnumerable<XYZ> points)
        {
            var list = points?.Where(p => p != null).ToList();
            if (list == null || list.Count == 0)
                return null;
            var min = new XYZ(list.Min(p => p.X), list.Min(p => p.Y), list.Min(p => p.Z));
            var max = new XYZ(list.Max(p => p.X), list.Max(p => p.Y), list.Max(p => p.Z));
            return GetMiddlePoint(min, max);
        }

        /// <summary>
        /// The average of the points; null for no points.
        /// </summary>
        public static XYZ GetMeanPoint(this IEnumerable<XYZ> points)
        {
            var list = points?.Where(p => p != null).ToList();
            if (list == null || list.Count == 0)
                return null;
            return new XYZ(list.Average(p => p.X), list.Average(p => p.Y), list.Average(p => p.Z));
        }

        /// <summary>
        /// The point moved by the distance along the direction (taken as a unit vector).
        /// </summary>
        public static XYZ OffsetPoint(this XYZ point, double distance, XYZ direction)
        {
            return point + direction.Normalize() * distance;
        }

        /// <summary>
        /// True when every coordinate differs by no more than the tolerance.
        /// </summary>
        public static bool IsTwoPointsEqualByDoubleComparison(this XYZ point1, XYZ point2, double tolerance)
        {
            if (point1 == null || point2 == null)
                return false;
            return Math.Abs(point1.X - point2.X) <= tolerance &&
                   Math.Abs(point1.Y - point2.Y) <= tolerance &&
                   Math.Abs(point1.Z - point2.Z) <= tolerance;
        }

        public static bool EqualsXYZ(this XYZ point1, XYZ point2)
        {
            return IsTwoPointsEqual(point1, point2);
        }

        /// <summary>
        /// The distance between the points lengthened by the addition (an offset on top of it).
        /// </summary>
        public static double GetDistance(this XYZ from, XYZ to, double addition)
        {
            return from.DistanceTo(to) + addition;
        }

        public static bool IsTwoPointsEqual(this XYZ point1, XYZ point2)
        {
            return IsTwoPointsEqualByDoubleComparison(point1, point2, Tolerance);
        }

        /// <summary>
        /// The signed distance from this point to the other measured along the direction.
        /// </summary>
        public static double GetDistanceInVerctorWithSign(this XYZ from, XYZ to, XYZ direction)
        {
            return (to - from).DotProduct(direction.Normalize());
        }

        /// <summary>
        /// The points ordered by how far they lie along the direction.
        /// </summary>
        public static List<XYZ> SortPointsInDirection(this List<XYZ> points, XYZ direction)
        {
            return points.OrderBy(p => p.DotProduct(direction)).ToList();
        }

        public static List<XYZ> OrderPoints(this List<XYZ> points, XYZ direction)
        {
            return SortPointsInDirection(points, direction);
        }

        /// <summary>
        /// The points with those equal (within 1e-6 per coordinate) to an earlier one left out.
        /// </summary>
        public static List<XYZ> GetDistinctPoints(this List<XYZ> points)
        {
            var result = new List<XYZ>();
            if (points == null)
                return result;
            foreach (XYZ point in points)
            {
                if (point != null && !result.Any(p => IsTwoPointsEqualByDoubleComparison(p, point, Tolerance)))
                    result.Add(point);
            }
            return result;
        }

        /// <summary>
        /// The two points furthest apart, in list order; fewer when the list has fewer.
        /// </summary>
        public static List<XYZ> GetMostDistantTwoPoints(this List<XYZ> points)
        {
            if (points == null || points.Count < 2)
                return points?.ToList() ?? new List<XYZ>();
            int first = 0, second = 1;
            double max = -1;
            for (int i = 0; i < points.Count; i++)
            {
                for (int j = i + 1; j < points.Count; j++)
                {
                    double distance = points[i].DistanceTo(points[j]);
                    if (distance > max)
                    {
                        max = distance;
                        first = i;
                        second = j;
                    }
                }
            }
            return new List<XYZ> { points[first], points[second] };
        }

        /// <summary>
        /// The point of the list furthest from the given point; null for an empty list.
        /// </summary>
        public static XYZ GetMostDistantPoint(this List<XYZ> points, XYZ from)
        {
            return points?.Where(p => p != null).OrderByDescending(p => p.DistanceTo(from)).FirstOrDefault();
        }

        /// <summary>
        /// The point of the list furthest from the line (its extension).
        /// </summary>
        public static XYZ GetMostDistantPoint(this Line line, List<XYZ> points)
        {
            return points?.Where(p => p != null).OrderByDescending(p => CurveUtils.DistanceToCurve(line.MakeLineUnbound(), p)).FirstOrDefault();
        }

        /// <summary>
        /// The point of the curve nearest the given point.
        /// </summary>
        public static XYZ GetNearestPoint(this Curve curve, XYZ p)
        {
            if (curve == null || p == null)
                return null;
            if (curve is Line line && !line.IsBound)
                return ProjectionUtils.GetPointProjected(line, p);
            return curve.Project(p).XYZPoint;
        }

        /// <summary>
        /// The point of the list nearest the given point.
        /// </summary>
        public static XYZ GetNearestPoint(XYZ p, List<XYZ> points)
        {
            return points?.Where(x => x != null).OrderBy(x => x.DistanceTo(p)).FirstOrDefault();
        }

        /// <summary>
        /// The points that lie on the curve within the tolerance.
        /// </summary>
        public static List<XYZ> GetOnCurve(this List<XYZ> points, Curve curve)
        {
            return points.Where(p => CurveUtils.IsOnCurve(curve, p, 1e-4)).ToList();
        }

        public static XYZ GetXYZWithZ(XYZ point, double z)
        {
            return new XYZ(point.X, point.Y, z);
        }

        /// <summary>
        /// True when the point lies on the face within the tolerance.
        /// </summary>
        public static bool IsPointOnFace(Face face, XYZ point, double tolerance)
        {
            XYZ projected = FaceUtils.GetPointProjected(face, point);
            return projected != null && projected.DistanceTo(point) <= tolerance;
        }

        public static bool IsPointOnPlane(this XYZ point, Plane plane)
        {
            return plane != null && Math.Abs(PlaneUtils.GetSignedDistance(plane, point)) < Tolerance;
        }

        /// <summary>
        /// The point turned by the angle (radians) about the axis through the centre.
        /// </summary>
        public static XYZ GetPointRotated(this XYZ point, XYZ center, XYZ axis, double angle)
        {
            return Transform.CreateRotationAtPoint(axis, angle, center).OfPoint(point);
        }
    }
}
