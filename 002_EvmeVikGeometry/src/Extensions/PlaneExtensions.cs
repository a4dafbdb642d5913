using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry.Extensions
{
    /// <summary>
    /// Turns planes into faces and crosses them with lines.
    /// </summary>
    public static class PlaneExtensions
    {
        /// <summary>
        /// Where the line crosses the plane (a bound line only between its ends); null when it
        /// runs parallel to it or stops short.
        /// </summary>
        public static XYZ Intersect(this Plane plane, Line line)
        {
            return IntersectionUtils.CurvePlaneIntersection(line, plane, false);
        }

        /// <summary>
        /// A rectangular face of the given width (along the plane's X) and height (along its Y),
        /// centred on the plane's origin and facing along its normal.
        /// </summary>
        public static PlanarFace ConvertToPlanarFace(this Plane plane, double width, double height)
        {
            XYZ x = plane.XVec, y = plane.YVec;
            XYZ corner = plane.Origin - x * (width / 2) - y * (height / 2);
            // Listed against the plane's turn, so the slab's side in the plane faces along the
            // normal.
            XYZ[] points = { corner, corner + y * height, corner + x * width + y * height, corner + x * width };
            var loop = new CurveLoop();
            for (int i = 0; i < 4; i++)
                loop.Append(Line.CreateBound(points[i], points[(i + 1) % 4]));
            XYZ normal = x.CrossProduct(y).Normalize();
            Solid slab = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, normal.Negate(), 1);
            return slab.Faces.OfType<PlanarFace>().FirstOrDefault(f => f.FaceNormal.IsAlmostEqualTo(normal, 1e-6) &&
                                                                        System.Math.Abs(normal.DotProduct(f.Origin - plane.Origin)) < 1e-6);
        }
    }
}
