using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Profile
{
    /// <summary>
    /// Cuts a host with the plane of one of its layers.
    /// </summary>
    public class ReintersectOnLayerByPlane
    {
        /// <summary>
        /// The top face of the part of the host below the plane (on the side opposite the plane's
        /// normal): the host's face parallel to the plane, moved onto it. Null when the plane does
        /// not pass through the host.
        /// </summary>
        public Face CutWithPlaneGetTopFace(HostObject host, Plane plane)
        {
            if (host == null || plane == null)
                return null;

            var normal = plane.Normal.Normalize();
            foreach (var solid in SolidUtilities.GetSolids(host))
            {
                var faces = solid.Faces.OfType<PlanarFace>().ToList();
                var bottom = faces.FirstOrDefault(f => f.FaceNormal.IsAlmostEqualTo(normal.Negate()));
                var top = faces.FirstOrDefault(f => f.FaceNormal.IsAlmostEqualTo(normal));
                if (bottom == null || top == null)
                    continue;

                var depth = normal.DotProduct(plane.Origin - bottom.Origin);
                if (depth <= 1e-9 || normal.DotProduct(top.Origin - plane.Origin) < -1e-9)
                    continue;

                // The bottom face's outline moved onto the plane, extruded down to the bottom face.
                var loop = new CurveLoop();
                foreach (Edge edge in bottom.EdgeLoops.Cast<EdgeArray>().First())
                {
                    var curve = edge.AsCurve();
                    loop.Append(Line.CreateBound(curve.GetEndPoint(0) + normal * depth, curve.GetEndPoint(1) + normal * depth));
                }

                var cut = GeometryCreationUtilities.CreateExtrusionGeometry(new[] { loop }, normal.Negate(), depth);
                return cut.Faces.OfType<PlanarFace>()
                    .FirstOrDefault(f => f.FaceNormal.IsAlmostEqualTo(normal) && System.Math.Abs(normal.DotProduct(f.Origin - plane.Origin)) < 1e-9);
            }

            return null;
        }
    }
}
