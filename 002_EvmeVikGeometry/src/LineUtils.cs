using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Creates, compares, lengthens and trims lines.
    /// </summary>
    public static class LineUtils
    {
        /// <summary>
        /// Lengthening used when a caller gives none (in feet).
        /// </summary>
        public const double DefaultLengthening = 10.0;

        private const double Tolerance = 1e-6;

        public static Line NewLineBound(this XYZ startPoint, XYZ endPoint)
        {
            return Line.CreateBound(startPoint, endPoint);
        }

        public static Line NewLineUnbound(XYZ origin, XYZ direction)
        {
            return Line.CreateUnbound(origin, direction);
        }

        /// <summary>
        /// A bound line from the point to the second point, or an unbound line through the point
        /// along the second argument taken as a direction.
        /// </summary>
        public static Line NewLine(this XYZ point, XYZ pointOrDirection, bool isBound = false)
        {
            return isBound ? NewLineBound(point, pointOrDirection) : NewLineUnbound(point, pointOrDirection);
        }

        /// <summary>
        /// Moves both points apart along the line through them, the first back by
        /// startLength and the second on by endLength.
        /// </summary>
        public static void LengthenLine(ref XYZ startPoint, ref XYZ endPoint, double startLength, double endLength)
        {
            XYZ direction = (endPoint - startPoint).Normalize();
            startPoint = startPoint - direction * startLength;
            endPoint = endPoint + direction * endLength;
        }

        /// <summary>
        /// A new bound line, the start moved back by startLength and the end on by endLength.
        /// </summary>
        public static Line LengthenLine(this Line line, double startLength = DefaultLengthening, double endLength = DefaultLengthening)
        {
            if (line == null)
                return null;
            XYZ start = line.GetEndPoint(0);
            XYZ end = line.IsBound ? line.GetEndPoint(1) : start + line.Direction;
            LengthenLine(ref start, ref end, startLength, endLength);
            return Line.CreateBound(start, end);
        }

        /// <summary>
        /// Lines are equal when their end points are equal in the same order.
        /// </summary>
        public static bool AreLinesEqual(Line x, Line y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null || x.IsBound != y.IsBound)
                return false;
            if (!x.IsBound)
                return x.Origin.IsAlmostEqualTo(y.Origin, Tolerance) &&
                       x.Direction.IsAlmostEqualTo(y.Direction, Tolerance);
            return x.GetEndPoint(0).IsAlmostEqualTo(y.GetEndPoint(0), Tolerance) &&
                   x.GetEndPoint(1).IsAlmostEqualTo(y.GetEndPoint(1), Tolerance);
        }

        /// <summary>
        /// The unbound line through the line's start along its direction.
        /// </summary>
        public static Line MakeLineUnbound(this Line line)
        {
            return line == null ? null : Line.CreateUnbound(line.GetEndPoint(0), line.Direction);
        }

        /// <summary>
        /// Replaces one end of the line by the point where the line's extension crosses the plane:
        /// the end nearer the plane when trimNearestEnd, else the end point. The line comes back
        /// unchanged when it is parallel to the plane.
        /// </summary>
        public static Line TrimLineToPlane(Line line, Plane plane, bool trimNearestEnd)
        {
            XYZ crossing = IntersectionUtils.CurvePlaneIntersection(line, plane, true);
            if (crossing == null)
                return line;
            XYZ start = line.GetEndPoint(0);
            XYZ end = line.GetEndPoint(1);
            bool moveStart = trimNearestEnd && crossing.DistanceTo(start) < crossing.DistanceTo(end);
            if (moveStart)
                return start.IsAlmostEqualTo(end, Tolerance) ? line : Line.CreateBound(crossing, end);
            return crossing.IsAlmostEqualTo(start, Tolerance) ? line : Line.CreateBound(start, crossing);
        }

        /// <summary>
        /// True when both lines are bound and their ends match within the tolerance in either
        /// order.
        /// </summary>
        public static bool IsCurvesEqual(this Line line, Line other, double tolerance)
        {
            if (line == null || other == null)
                return line == other;
            XYZ a0 = line.GetEndPoint(0), a1 = line.GetEndPoint(1), b0 = other.GetEndPoint(0), b1 = other.GetEndPoint(1);
            return (a0.IsAlmostEqualTo(b0, tolerance) && a1.IsAlmostEqualTo(b1, tolerance)) ||
                   (a0.IsAlmostEqualTo(b1, tolerance) && a1.IsAlmostEqualTo(b0, tolerance));
        }

        /// <summary>
        /// True when the point lies on the line (its unbound extension when the line is unbound).
        /// </summary>
        public static bool IsPointInLine(this Line line, XYZ point)
        {
            return line != null && point != null && CurveUtils.IsOnCurve(line, point, Tolerance);
        }

        /// <summary>
        /// True when the line runs along the Z axis.
        /// </summary>
        public static bool IsVertical(this Line line)
        {
            return line != null && VectorUtils.IsVertical(line.Direction);
        }
    }
}
