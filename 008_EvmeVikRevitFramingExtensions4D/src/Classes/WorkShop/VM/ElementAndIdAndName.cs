using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// An element offered in a template choice (view template, view type, sheet): the element, its
    /// id and the caption shown. Two entries are equal when their ids are, so template lists can be
    /// subtracted from each other.
    /// </summary>
    public class ElementAndIdAndName
    {
        public ElementAndIdAndName(Element elem) : this(elem, elem?.Id ?? ElementId.InvalidElementId, elem?.Name)
        {
        }

        public ElementAndIdAndName(Element elem, ElementId id, string name)
        {
            Elem = elem;
            ElementID = id;
            Name = name;
        }

        public Element Elem { get; set; }

        public ElementId ElementID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// What the entry is bound to (e.g. the view type a template is for); null when unbound.
        /// </summary>
        public string AditionalData { get; set; }

        /// <summary>
        /// The assembly a sheet entry belongs to; null for other entries.
        /// </summary>
        public string AssemblyName { get; set; }

        public override bool Equals(object obj)
        {
            return obj is ElementAndIdAndName other && other.ElementID == ElementID;
        }

        public override int GetHashCode()
        {
            return ElementID == null ? 0 : ElementID.IntegerValue;
        }
    }
}
