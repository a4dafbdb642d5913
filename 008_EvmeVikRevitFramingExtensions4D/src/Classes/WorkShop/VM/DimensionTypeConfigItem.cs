using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// The dimension and text note types a workshop configuration can choose from.
    /// </summary>
    public static class DimensionTypeConfigItem
    {
        public static List<ElementAndIdAndName> GetAllDimensionTypesInProject(Document doc)
        {
            return GetTypes(doc, typeof(DimensionType));
        }

        public static List<ElementAndIdAndName> GetAllTextNoteTypesInProject(Document doc)
        {
            return GetTypes(doc, typeof(TextNoteType));
        }

        private static List<ElementAndIdAndName> GetTypes(Document doc, System.Type type)
        {
            return new FilteredElementCollector(doc).OfClass(type).Cast<Element>()
                .Select(x => new ElementAndIdAndName(x)).OrderBy(x => x.Name).ToList();
        }
    }
}
