using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Reads, tests and lengthens curves (lines and arcs).
    /// </summary>
    public static class CurveUtils
    {
        /// <summary>
        /// Both end points of each curve, in order, with the curve's and the end's index.
        /// </summary>
        public static List<EndPoint> GetEndPointsWithIndex(this IEnumerable<Curve> curves)
        {
            var points = new List<EndPoint>();
            int index = 0;
            foreach (Curve curve in curves)
            {
                points.Add(new EndPoint(curve.GetEndPoint(0), index, 0));
                points.Add(new EndPoint(curve.GetEndPoint(1), index, 1));
                index++;
            }

            return points;
        }

        private const double Tolerance = 1e-6;

        /// <summary>
        /// The curve's start (0) or end (1) point.
        /// </summary>
        public static XYZ GetEndPoint(Curve curve, int index)
        {
            return curve.GetEndPoint(index);
        }

        /// <summary>
        /// True when the point lies on the curve within the tolerance (on its extension when the
        /// curve is unbound).
        /// </summary>
        public static bool IsOnCurve(this Curve curve, XYZ point, double tolerance = Tolerance)
        {
            if (curve == null || point == null)
                return false;
            return DistanceToCurve(curve, point) <= tolerance;
        }

        /// <summary>
        /// True when both ends of the first curve (or a line's two defining points when it is
        /// unbound) lie on the second curve within the tolerance.
        /// </summary>
        public static bool IsOnCurve(this Curve curve, Curve onCurve, double tolerance)
        {
            if (curve == null || onCurve == null)
                return false;
            return IsOnCurve(onCurve, curve.GetEndPoint(0), tolerance) && IsOnCurve(onCurve, curve.GetEndPoint(1), tolerance);
        }

        /// <summary>
        /// True when the point lies on the curve within the default tolerance.
        /// </summary>
        public static bool IsPointOnCurve(this Curve curve, XYZ point)
        {
            return IsOnCurve(curve, point, Tolerance);
        }

        /// <summary>
        /// True when the two curves have the same end points, in either order, within the
        /// tolerance.
        /// </summary>
        public static bool IsCurvesEqualAnyDirection(this Curve curve, Curve other, double tolerance)
        {
            if (curve == null || other == null)
                return false;
            if (curve.GetType() != other.GetType())
                return false;
            XYZ a0 = curve.GetEndPoint(0), a1 = curve.GetEndPoint(1), b0 = other.GetEndPoint(0), b1 = other.GetEndPoint(1);
            bool sameEnds = (a0.IsAlmostEqualTo(b0, tolerance) && a1.IsAlmostEqualTo(b1, tolerance)) ||
                            (a0.IsAlmostEqualTo(b1, tolerance) && a1.IsAlmostEqualTo(b0, tolerance));
            if (!sameEnds)
                return false;
            // Two arcs with the same ends must also pass through the same middle point.
            return !(curve is Arc) || GetMiddlePointOfCurve(curve).IsAlmostEqualTo(GetMiddlePointOfCurve(other), tolerance);
        }

        /// <summary>
        /// The point halfway along the curve.
        /// </summary>
        public static XYZ GetMiddlePointOfCurve(Curve curve)
        {
            return curve.Evaluate(0.5, true);
        }

        /// <summary>
        /// A new arc through the two end points and the third point on it.
        /// </summary>
        public static Arc NewArc(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            // The centre is where the perpendicular bisectors of the two chords meet in the
            // arc's plane.
            XYZ a = end0 - pointOnArc, b = end1 - pointOnArc;
            XYZ axb = a.CrossProduct(b);
            double denominator = 2 * axb.DotProduct(axb);
            if (denominator < Tolerance)
                throw new ArgumentException("The three points lie on one line.");
            XYZ center = pointOnArc + (b * a.DotProduct(a) - a * b.DotProduct(b)).CrossProduct(axb) / denominator;
            double radius = center.DistanceTo(end0);
            XYZ normal = axb.Normalize();
            XYZ xAxis = (end0 - center).Normalize();
            XYZ yAxis = normal.CrossProduct(xAxis);
            double endAngle = AngleAround(end1 - center, xAxis, yAxis);
            double middleAngle = AngleAround(pointOnArc - center, xAxis, yAxis);
            if (middleAngle > endAngle)
            {
                // The third point lies on the other side: the arc runs the other way round.
                yAxis = yAxis.Negate();
                endAngle = AngleAround(end1 - center, xAxis, yAxis);
            }
            return Arc.Create(center, radius, 0, endAngle, xAxis, yAxis);
        }

        /// <summary>
        /// A copy of the arc (or of any curve) lengthened at the start by startLength and at the
        /// end by endLength, measured along the curve.
        /// </summary>
        public static Curve LenthenCurveArc(Curve curve, double startLength, double endLength)
        {
            if (!(curve is Arc arc))
                return LenthenCurve(curve, startLength, endLength);
            XYZ xAxis = arc.XDirection, yAxis = arc.YDirection;
            double start = AngleAround(arc.GetEndPoint(0) - arc.Center, xAxis, yAxis);
            double end = AngleAround(arc.GetEndPoint(1) - arc.Center, xAxis, yAxis);
            if (end < start)
                end += 2 * Math.PI;
            return Arc.Create(arc.Center, arc.Radius, start - startLength / arc.Radius, end + endLength / arc.Radius, xAxis, yAxis);
        }

        /// <summary>
        /// A copy of the curve lengthened at both ends; lines along their direction, arcs along
        /// the circle.
        /// </summary>
        public static Curve LenthenCurve(this Curve curve, double startLength, double endLength)
        {
            if (curve is Arc)
                return LenthenCurveArc(curve, startLength, endLength);
            if (curve is Line line)
                return LineUtils.LengthenLine(line, startLength, endLength);
            return curve;
        }

        /// <summary>
        /// True when both are lines whose directions match in either sense within the tolerance
        /// (the distance between the unit directions).
        /// </summary>
        public static bool AreParallel(Curve curve1, Curve curve2, double tolerance)
        {
            if (!(curve1 is Line line1) || !(curve2 is Line line2))
                return false;
            return VectorUtils.IsVectorsEqual(line1.Direction, line2.Direction, tolerance) ||
                   VectorUtils.IsVectorsEqual(line1.Direction, line2.Direction.Negate(), tolerance);
        }

        /// <summary>
        /// The end points of all curves; when distinct only, points met twice are kept once.
        /// </summary>
        public static List<XYZ> GetAllPointsOfCurves(List<Curve> curves, bool distinct)
        {
            var points = new List<XYZ>();
            if (curves == null)
                return points;
            foreach (Curve curve in curves)
            {
                points.Add(curve.GetEndPoint(0));
                points.Add(curve.GetEndPoint(1));
            }
            return distinct ? PointUtils.GetDistinctPoints(points) : points;
        }

        /// <summary>
        /// The unit vector from the arc's centre through the point (projected onto the arc's
        /// plane).
        /// </summary>
        public static XYZ GetArcNormalFromCenterInPointOnArc(Arc arc, XYZ point)
        {
            XYZ radial = point - arc.Center;
            XYZ normal = arc.Normal.Normalize();
            return (radial - normal * radial.DotProduct(normal)).Normalize();
        }

        /// <summary>
        /// The distance from the point to the curve (to its extension when unbound).
        /// </summary>
        internal static double DistanceToCurve(Curve curve, XYZ point)
        {
            if (curve is Line line && !line.IsBound)
            {
                XYZ offset = point - line.Origin;
                return (offset - line.Direction * offset.DotProduct(line.Direction)).GetLength();
            }
            if (curve is Arc arc && !arc.IsBound)
            {
                XYZ radial = point - arc.Center;
                XYZ normal = arc.Normal.Normalize();
                double height = radial.DotProduct(normal);
                double inPlane = (radial - normal * height).GetLength();
                return Math.Sqrt(height * height + (inPlane - arc.Radius) * (inPlane - arc.Radius));
            }
            return curve.Project(point).Distance;
        }

        private static double AngleAround(XYZ vector, XYZ xAxis, XYZ yAxis)
        {
            double angle = Math.Atan2(vector.DotProduct(yAxis), vector.DotProduct(xAxis));
            return angle < -Tolerance ? angle + 2 * Math.PI : Math.Max(angle, 0);
        }
    }
}
