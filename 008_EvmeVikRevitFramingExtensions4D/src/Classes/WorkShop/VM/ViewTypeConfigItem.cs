using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// The view family type a workshop view gets: its id is saved (-1 for none), the types of the
    /// document are offered in AllTemplates.
    /// </summary>
    public class ViewTypeConfigItem
    {
        public ViewTypeConfigItem()
        {
        }

        public ViewTypeConfigItem(ElementId id)
        {
            RevitElementId = id;
        }

        public int Id { get; set; } = -1;

        [XmlIgnore]
        public ElementId RevitElementId
        {
            get => new ElementId(Id);
            set => Id = value == null ? -1 : value.IntegerValue;
        }

        [XmlIgnore]
        public List<ElementAndIdAndName> AllTemplates { get; set; }

        /// <summary>
        /// The view family types of the document ordered by name; with addNone, an entry with an
        /// invalid id first.
        /// </summary>
        public static List<ElementAndIdAndName> GetAllTemplatesInProject(Document doc, bool addNone)
        {
            var list = new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType)).Cast<Element>()
                .Select(x => new ElementAndIdAndName(x)).OrderBy(x => x.Name).ToList();
            if (addNone)
            {
                list.Insert(0, new ElementAndIdAndName(null, ElementId.InvalidElementId, "-- None --"));
            }
            return list;
        }

        /// <summary>
        /// Offers the given types; a saved id that is not among them falls back to the first.
        /// </summary>
        public void SetTemplates(List<ElementAndIdAndName> templates, Document doc)
        {
            AllTemplates = templates;
            if (templates != null && templates.Count > 0 && templates.All(x => x.ElementID.IntegerValue != Id))
            {
                RevitElementId = templates.First().ElementID;
            }
        }

        /// <summary>
        /// Gives the view this type when the id names a view family type of the view's document.
        /// </summary>
        public void ApplyTo(View view)
        {
            if (view != null && Id != -1 && view.Document.GetElement(RevitElementId) is ViewFamilyType && view.GetTypeId() != RevitElementId)
            {
                view.ChangeTypeId(RevitElementId);
            }
        }
    }
}
