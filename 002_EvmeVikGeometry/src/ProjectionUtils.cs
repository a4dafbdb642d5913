using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Projects points and lines onto planes and lines.
    /// </summary>
    public static class ProjectionUtils
    {
        /// <summary>
        /// The foot of the perpendicular from the point to the plane.
        /// </summary>
        public static XYZ PointProjectionOnPlane(Plane plane, XYZ point)
        {
            return point - plane.Normal.Normalize() * PlaneUtils.GetSignedDistance(plane, point);
        }

        public static List<XYZ> PointsProjectionOnPlane(Plane plane, List<XYZ> points)
        {
            return points.Select(p => PointProjectionOnPlane(plane, p)).ToList();
        }

        /// <summary>
        /// The foot of the perpendicular from the point to the curve; a line counts as unbound.
        /// </summary>
        public static XYZ GetPointProjected(this Curve curve, XYZ point)
        {
            if (curve is Line line)
            {
                XYZ origin = line.GetEndPoint(0);
                XYZ direction = line.Direction;
                return origin + direction * (point - origin).DotProduct(direction);
            }
            return curve.Project(point).XYZPoint;
        }

        /// <summary>
        /// Each point projected perpendicular onto the curve (a line counts as unbound).
        /// </summary>
        public static List<XYZ> GetPointsProjectedPerpendicular(this Curve curve, List<XYZ> points)
        {
            return points.Select(p => GetPointProjected(curve, p)).ToList();
        }

        /// <summary>
        /// The line laid onto the plane: a bound line by its projected ends, an unbound one by its
        /// projected origin and direction.
        /// </summary>
        public static Line LineProjectationOnPlane(Plane plane, Line line)
        {
            if (line.IsBound)
                return Line.CreateBound(PointProjectionOnPlane(plane, line.GetEndPoint(0)), PointProjectionOnPlane(plane, line.GetEndPoint(1)));
            return Line.CreateUnbound(PointProjectionOnPlane(plane, line.Origin), VectorUtils.GetVectorOnPlane(line.Direction, plane));
        }
    }
}
