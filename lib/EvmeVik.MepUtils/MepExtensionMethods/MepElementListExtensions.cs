using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.MepUtils.MepExtensionMethods
{
    /// <summary>
    /// Reads several MEP elements together.
    /// </summary>
    public static class MepElementListExtensions
    {
        /// <summary>
        /// The connectors of all elements.
        /// </summary>
        public static List<Connector> GetConnectors(this List<Element> elements)
        {
            return elements.SelectMany(e => e.GetConnectors()).ToList();
        }

        /// <summary>
        /// The centre of the box around the elements' solids; null when they have none.
        /// </summary>
        public static XYZ ComputeCenterBySolids(this List<Element> elements)
        {
            var points = elements.SelectMany(SolidUtilities.GetSolids)
                .SelectMany(s => s.Faces.Cast<Face>())
                .SelectMany(f => FaceUtils.GetPlane(f) == null ? Enumerable.Empty<XYZ>() : EdgePoints(f))
                .ToList();
            return points.GetMiddlePoint();
        }

        private static IEnumerable<XYZ> EdgePoints(Face face)
        {
            foreach (EdgeArray loop in face.EdgeLoops)
                foreach (Edge edge in loop)
                    foreach (XYZ point in edge.Tessellate())
                        yield return point;
        }
    }
}
