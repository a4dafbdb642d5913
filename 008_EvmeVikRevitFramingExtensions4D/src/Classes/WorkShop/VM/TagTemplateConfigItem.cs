using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// A tag type chosen for a workshop view (the settings before smart tagging): its id (-1 for
    /// none) and name, and the tag types of the document offered.
    /// </summary>
    public class TagTemplateConfigItem
    {
        public int TagTemplateID { get; set; } = -1;

        public string TagTemplateName { get; set; }

        [XmlIgnore]
        public List<ElementAndIdAndName> AllTemplates { get; set; }

        /// <summary>
        /// The tag types of the document: family types of the tag categories, by name.
        /// </summary>
        public static List<ElementAndIdAndName> GetAllTagTemplatesInDocument(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<Element>()
                .Where(x => x.Category != null && x.Category.Name.EndsWith("Tags"))
                .Select(x => new ElementAndIdAndName(x)).OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Offers the tag types; the saved choice is found again by id, else by name (ids differ
        /// between documents), else it becomes none.
        /// </summary>
        public void SetAllTemplates(List<ElementAndIdAndName> templates, Document doc)
        {
            AllTemplates = templates;
            var chosen = GetTemplate(doc);
            TagTemplateID = chosen == null ? -1 : chosen.Id.IntegerValue;
            TagTemplateName = chosen?.Name;
        }

        public Element GetTemplate(Document doc)
        {
            if (TagTemplateID == -1)
            {
                return null;
            }
            var byId = AllTemplates?.FirstOrDefault(x => x.ElementID.IntegerValue == TagTemplateID);
            if (byId != null)
            {
                return byId.Elem;
            }
            var byName = AllTemplates?.FirstOrDefault(x => TagTemplateName != null && x.Name == TagTemplateName);
            return byName != null ? byName.Elem : doc?.GetElement(new ElementId(TagTemplateID));
        }
    }
}
