using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.GeometryAnalyzer.Models;

namespace EvmeVik.Common.Tools
{
    /// <summary>
    /// Treats a set of faces as one joined surface: an edge two faces share lies inside it, so
    /// only the edges no other face of the set has are its outline.
    /// </summary>
    public static class JoinedFacesInfo
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// Sets each face's NotConnectedEdgesAsCurves to its edges that no other face of the set
        /// has (with the same end points, in either direction).
        /// </summary>
        public static void CollectJoinedFaces(List<FaceInfo> faces)
        {
            Dictionary<FaceInfo, List<Curve>> edges = faces.ToDictionary(f => f, f => f.EdgesAllAsCurves);
            foreach (FaceInfo face in faces)
            {
                face.NotConnectedEdgesAsCurves = edges[face]
                    .Where(edge => !faces.Any(other => other != face && edges[other].Any(o => IsSameEdge(edge, o))))
                    .ToList();
            }
        }

        private static bool IsSameEdge(Curve first, Curve second)
        {
            XYZ a0 = first.GetEndPoint(0), a1 = first.GetEndPoint(1);
            XYZ b0 = second.GetEndPoint(0), b1 = second.GetEndPoint(1);
            return (a0.DistanceTo(b0) < Tolerance && a1.DistanceTo(b1) < Tolerance)
                || (a0.DistanceTo(b1) < Tolerance && a1.DistanceTo(b0) < Tolerance);
        }
    }
}
