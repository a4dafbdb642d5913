using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Reads the solids of elements.
    /// </summary>
    public static class SolidUtilities
    {
        /// <summary>
        /// The element's solids that have faces; an empty list when it has no geometry.
        /// </summary>
        public static List<Solid> GetSolids(Element element)
        {
            return GetSolids(element, new Options { ComputeReferences = true });
        }

        /// <summary>
        /// The solids of all elements together.
        /// </summary>
        public static List<Solid> GetSolids(this List<Element> elements)
        {
            return elements.SelectMany(GetSolids).ToList();
        }

        /// <summary>
        /// The solids a viewer sees: hidden objects are not read.
        /// </summary>
        public static List<Solid> GetVisibleSolids(Element element)
        {
            return GetSolids(element, new Options { ComputeReferences = true, IncludeNonVisibleObjects = false });
        }

        private static List<Solid> GetSolids(Element element, Options options)
        {
            GeometryElement geometry = element?.get_Geometry(options);
            if (geometry == null)
                return new List<Solid>();
            return geometry.OfType<Solid>().Where(s => s.Faces.Size > 0).ToList();
        }
    }
}
