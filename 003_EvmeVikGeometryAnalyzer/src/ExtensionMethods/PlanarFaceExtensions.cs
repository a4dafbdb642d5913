using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.GeometryAnalyzer.ExtensionMethods
{
    /// <summary>
    /// Widens planar faces to the whole of their plane.
    /// </summary>
    public static class PlanarFaceExtensions
    {
        /// <summary>
        /// How far the widened face reaches from the face's origin along each of its directions
        /// (in feet).
        /// </summary>
        private const double Reach = 10000;

        /// <summary>
        /// A face in the same plane, facing the same way, spanned by the face's own directions
        /// far beyond its edges, so a line near the face but outside its outline still meets it.
        /// </summary>
        public static Face GetBoundingPlanarFaceByFacePlaneVectors(this PlanarFace face)
        {
            XYZ x = face.XVector, y = face.YVector, corner = face.Origin - x * Reach - y * Reach;
            var loop = new CurveLoop();
            // Listed against the face's turn, so the slab's side in the plane faces the same way as the face.
            XYZ[] points = { corner, corner + y * 2 * Reach, corner + x * 2 * Reach + y * 2 * Reach, corner + x * 2 * Reach };
            for (int i = 0; i < 4; i++)
                loop.Append(Line.CreateBound(points[i], points[(i + 1) % 4]));
            Solid slab = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, face.FaceNormal.Negate(), 1);
            return slab.Faces.OfType<PlanarFace>().FirstOrDefault(f => f.FaceNormal.IsAlmostEqualTo(face.FaceNormal, 1e-6) &&
                                                                        System.Math.Abs(face.FaceNormal.DotProduct(f.Origin - face.Origin)) < 1e-6);
        }
    }
}
