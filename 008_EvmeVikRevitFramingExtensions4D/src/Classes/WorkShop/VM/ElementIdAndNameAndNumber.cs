using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// An entry of a choice kept by the element's id (no element): its id and what it is bound
    /// to (e.g. the configuration a sheet template belongs to; null when unbound).
    /// </summary>
    public class ElementIdAndNameAndNumber
    {
        public ElementId ElementID { get; set; } = ElementId.InvalidElementId;

        public string AditionalData { get; set; }
    }
}
