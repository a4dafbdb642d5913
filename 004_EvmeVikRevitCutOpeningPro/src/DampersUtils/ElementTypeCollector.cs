using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;

namespace EvmeVik.Revit.CutOpeningPro.DampersUtils
{
    /// <summary>
    /// The types of the elements a duct passes through where a fire damper goes: walls (not
    /// curtain walls), floors, ceilings and roofs.
    /// </summary>
    public static class ElementTypeCollector
    {
        private static readonly BuiltInCategory[] HostingCategories =
        {
            BuiltInCategory.OST_Walls, BuiltInCategory.OST_Floors, BuiltInCategory.OST_Ceilings, BuiltInCategory.OST_Roofs
        };

        /// <summary>
        /// The hosting types of the document and of its linked documents. A type named alike
        /// (category, family and type name) in several documents is taken once, from the first
        /// document, since the mapping is kept by these names.
        /// </summary>
        public static List<Element> GetValidHostingElementTypesFromAllDocuments(Document doc)
        {
            var documents = new List<Document> { doc };
            documents.AddRange(new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>()
                .Select(x => x.GetLinkDocument()).Where(x => x != null && !documents.Contains(x)));

            return documents
                .SelectMany(d => new FilteredElementCollector(d).OfClass(typeof(HostObjAttributes)).Cast<HostObjAttributes>())
                .Where(x => x.Category != null && x.Category.Id.IntegerValue.IsCategoryOneOf(HostingCategories))
                .Where(x => !(x is WallType wallType) || wallType.Kind != WallKind.Curtain)
                .GroupBy(x => new { x.Category.Id.IntegerValue, x.FamilyName, x.Name })
                .Select(x => (Element)x.First())
                .ToList();
        }
    }
}
