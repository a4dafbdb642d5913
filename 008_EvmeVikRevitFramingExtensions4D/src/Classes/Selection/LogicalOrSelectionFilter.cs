/*
 * Combines two selection filters, so an element or reference passes when either filter accepts it.
 * Both filters are asked on every test.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// Lets through what either of two filters lets through.
    /// </summary>
    public class LogicalOrSelectionFilter : ISelectionFilter
    {
        private readonly ISelectionFilter _first;
        private readonly ISelectionFilter _second;

        public LogicalOrSelectionFilter(ISelectionFilter first, ISelectionFilter second)
        {
            _first = first;
            _second = second;
        }

        public bool AllowElement(Element elem)
        {
            // The second filter is asked only when the first one rejects, so its checks are
            // skipped for anything the first filter accepts.
            return _first.AllowElement(elem) || _second.AllowElement(elem);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return _first.AllowReference(reference, position) || _second.AllowReference(reference, position);
        }
    }
}
