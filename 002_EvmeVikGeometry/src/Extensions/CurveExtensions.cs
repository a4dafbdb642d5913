using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry.Extensions
{
    /// <summary>
    /// Reads directions, points and crossings of curves.
    /// </summary>
    public static class CurveExtensions
    {
        /// <summary>
        /// The unit direction from the curve's start to its end.
        /// </summary>
        public static XYZ Direction(this Curve curve)
        {
            return VectorUtils.GetVectorOfCurve(curve);
        }

        /// <summary>
        /// Where the two curves meet; null when they do not.
        /// </summary>
        public static XYZ GetIntersectionPoint(this Curve curve, Curve other)
        {
            return IntersectionUtils.GetCurvesIntersectionPoint(curve, other);
        }

        /// <summary>
        /// Where the curve crosses the face; an empty list when it misses.
        /// </summary>
        public static List<XYZ> GetIntersectionPoint(this Curve curve, Face face)
        {
            return IntersectionUtils.FindIntersectionMethod(curve, face) ?? new List<XYZ>();
        }

        /// <summary>
        /// The end points of all curves, each point once.
        /// </summary>
        public static List<XYZ> GetAllPoints(this IEnumerable<Curve> curves)
        {
            return CurveUtils.GetAllPointsOfCurves(curves?.ToList(), true);
        }

        /// <summary>
        /// True when every two of the curves run parallel or at a right angle to each other.
        /// </summary>
        public static bool AreCurveDirectionWithAngle0or90(this List<Curve> curves)
        {
            if (curves == null || curves.Count == 0)
                return false;
            var directions = curves.Select(c => c.Direction()).ToList();
            return directions.All(a => directions.All(b =>
                VectorUtils.IsCollinearVectors(a, b, 1e-6) || Math.Abs(a.DotProduct(b)) < 1e-6));
        }

        /// <summary>
        /// The line moved so that it passes through the point, its direction and length kept.
        /// </summary>
        public static Line MoveTo(this Line line, XYZ point)
        {
            XYZ start = line.GetEndPoint(0);
            XYZ offset = point - ProjectionUtils.GetPointProjected(line, point);
            if (!line.IsBound)
                return Line.CreateUnbound(start - offset, line.Direction);
            return Line.CreateBound(start - offset, line.GetEndPoint(1) - offset);
        }
    }
}
