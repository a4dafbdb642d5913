using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Reads the faces and side lines of walls (curved walls by their arcs).
    /// </summary>
    public static class WallUtilities
    {
        /// <summary>
        /// The wall's location line moved to its exterior face (half its thickness along its
        /// orientation).
        /// </summary>
        public static Curve GetWallExteriorLocationCurve(Wall wall)
        {
            return Offset(wall, 0.5);
        }

        public static Curve GetWallInteriorLocationCurve(Wall wall)
        {
            return Offset(wall, -0.5);
        }

        /// <summary>
        /// The curved exterior face of a curved wall: the cylinder through its exterior arc;
        /// null for a straight wall.
        /// </summary>
        public static CylindricalFace GetWallExteriorCylindricalFacePlane(Wall wall)
        {
            return HostObjectUtilities.GetCylindricalFaceOnArc(GetWallExteriorLocationCurve(wall) as Arc);
        }

        public static CylindricalFace GetWallInteriorCylindricalFacePlane(Wall wall)
        {
            return HostObjectUtilities.GetCylindricalFaceOnArc(GetWallInteriorLocationCurve(wall) as Arc);
        }

        /// <summary>
        /// The location line lowered to the bottom of the wall (its box), where its base offset
        /// puts it.
        /// </summary>
        public static Curve GetLocationCurveByBaseOffset(Wall wall)
        {
            Curve curve = wall?.GetLocationCurveCurve();
            BoundingBoxXYZ box = wall?.get_BoundingBox(null);
            if (curve == null || box == null)
                return curve;
            double down = box.Min.Z - curve.GetEndPoint(0).Z;
            return curve.CreateTransformed(Transform.CreateTranslation(new XYZ(0, 0, down)));
        }

        private static Curve Offset(Wall wall, double sideOfThickness)
        {
            Curve curve = wall?.GetLocationCurveCurve();
            if (curve == null)
                return null;
            double distance = HostObjectUtilities.GetHostThickness(wall) * sideOfThickness;
            if (curve is Arc arc)
            {
                // Outwards from the centre is the exterior when the wall faces away from it.
                XYZ middle = CurveUtils.GetMiddlePointOfCurve(arc);
                XYZ outwards = (middle - arc.Center).Normalize();
                double sign = wall.Orientation != null && wall.Orientation.DotProduct(outwards) < 0 ? -1 : 1;
                double radius = arc.Radius + sign * distance;
                double start = System.Math.Atan2((arc.GetEndPoint(0) - arc.Center).DotProduct(arc.YDirection), (arc.GetEndPoint(0) - arc.Center).DotProduct(arc.XDirection));
                double end = System.Math.Atan2((arc.GetEndPoint(1) - arc.Center).DotProduct(arc.YDirection), (arc.GetEndPoint(1) - arc.Center).DotProduct(arc.XDirection));
                if (end < start)
                    end += 2 * System.Math.PI;
                return Arc.Create(arc.Center, radius, start, end, arc.XDirection, arc.YDirection);
            }
            return curve.CreateTransformed(Transform.CreateTranslation(wall.Orientation * distance));
        }
    }
}
