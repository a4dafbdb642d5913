using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.ExplodeWall
{
    public static class NewWallInformation
    {
        /// <summary>
        /// The element's own faces that match the given ones (same plane; for other faces the same
        /// area, and the same point and normal at their origin), read with references so that they
        /// can host instances. A face without a match is returned as given.
        /// </summary>
        public static List<Face> GetFacesWithReferences(Element element, List<Face> faces)
        {
            var options = new Options { ComputeReferences = true };
            GeometryElement geometry = element.get_Geometry(options);
            List<Face> elementFaces = geometry == null ? new List<Face>() : geometry.OfType<Solid>().SelectMany(x => x.Faces.Cast<Face>()).ToList();
            return faces.Select(face => elementFaces.FirstOrDefault(x => IsSameFace(x, face)) ?? face).ToList();
        }

        private static bool IsSameFace(Face candidate, Face face)
        {
            const double tolerance = 1e-6;
            if (candidate is PlanarFace p1 && face is PlanarFace p2)
                return p1.FaceNormal.IsAlmostEqualTo(p2.FaceNormal, tolerance) && System.Math.Abs((p2.Origin - p1.Origin).DotProduct(p1.FaceNormal)) < tolerance;
            return System.Math.Abs(candidate.Area - face.Area) < tolerance
                && candidate.Evaluate(UV.Zero).IsAlmostEqualTo(face.Evaluate(UV.Zero), tolerance)
                && candidate.ComputeNormal(UV.Zero).IsAlmostEqualTo(face.ComputeNormal(UV.Zero), tolerance);
        }
    }
}
