using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace EvmeVik.Revit.FramingDimensioning.Common.Pickers.Filters
{
    /// <summary>
    /// Lets only elements of type T be picked.
    /// </summary>
    public class TypeSelectionFilter<T> : ISelectionFilter where T : Element
    {
        public bool AllowElement(Element elem) => elem is T;

        public bool AllowReference(Reference reference, XYZ position) => false;
    }
}
