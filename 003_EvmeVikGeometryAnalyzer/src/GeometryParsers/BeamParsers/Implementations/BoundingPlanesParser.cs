using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.ValueObjects;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
    /// <summary>
    /// For each side direction, the plane of the face facing that way that lies furthest along
    /// it; the faces and directions are taken through the transform first.
    /// </summary>
    public class BoundingPlanesParser : IBoundingPlanesParser
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// Null when a side has no face facing it.
        /// </summary>
        public BoundingPlanes Parse(PositionVectors vectors, List<FaceInfo> faces, Transform transform)
        {
            transform = transform ?? Transform.Identity;
            var planes = faces
                .Where(f => f?.P != null)
                .Select(f => Plane.CreateByNormalAndOrigin(transform.OfVector(f.P.Normal), transform.OfPoint(f.P.Origin)))
                .ToList();
            Plane Side(XYZ direction)
            {
                if (direction == null)
                    return null;
                XYZ d = direction.Normalize();
                return planes
                    .Where(p => p.Normal.Normalize().IsAlmostEqualTo(d, Tolerance))
                    .OrderByDescending(p => p.Origin.DotProduct(d))
                    .FirstOrDefault();
            }
            var result = new BoundingPlanes(Side(vectors.Left), Side(vectors.Right), Side(vectors.Top), Side(vectors.Bottom), Side(vectors.Front), Side(vectors.Back));
            bool complete = result.Left != null && result.Right != null && result.Top != null && result.Bottom != null &&
                            (vectors.Front == null || result.Front != null) && (vectors.Back == null || result.Back != null);
            return complete ? result : null;
        }
    }
}
