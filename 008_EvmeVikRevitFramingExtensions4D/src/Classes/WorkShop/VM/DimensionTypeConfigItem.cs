using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// A dimension or text note type chosen in a workshop configuration: its id and name, and the
    /// types of the document offered.
    /// </summary>
    public class DimensionTypeConfigItem : TemplateConfigItemBase
    {
        [XmlIgnore]
        public List<ElementAndIdAndName> AllTemplates { get; set; }

        public static List<ElementAndIdAndName> GetAllDimensionTypesInProject(Document doc)
        {
            return GetTypes(doc, typeof(DimensionType));
        }

        public static List<ElementAndIdAndName> GetAllTextNoteTypesInProject(Document doc)
        {
            return GetTypes(doc, typeof(TextNoteType));
        }

        /// <summary>
        /// Offers the types; the saved choice is found again by name when it is a T (the windows
        /// choose by name, and ids differ between documents), else by id (a type renamed since),
        /// else the first type offered is chosen.
        /// </summary>
        public void SetAllTemplates<T>(Document doc, List<ElementAndIdAndName> templates) where T : Element
        {
            AllTemplates = templates;
            var chosen = templates.FirstOrDefault(x => TemplateName != null && x.Name == TemplateName && x.Elem is T)
                ?? templates.FirstOrDefault(x => x.ElementID.IntegerValue == TemplateID && x.Elem is T)
                ?? templates.FirstOrDefault(x => x.Elem is T);
            TemplateID = chosen == null ? -1 : chosen.ElementID.IntegerValue;
            TemplateName = chosen?.Name;
        }

        private static List<ElementAndIdAndName> GetTypes(Document doc, System.Type type)
        {
            return new FilteredElementCollector(doc).OfClass(type).Cast<Element>()
                .Select(x => new ElementAndIdAndName(x)).OrderBy(x => x.Name).ToList();
        }
    }
}
