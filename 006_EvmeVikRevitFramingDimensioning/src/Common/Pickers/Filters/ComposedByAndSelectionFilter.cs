using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace EvmeVik.Revit.FramingDimensioning.Common.Pickers.Filters
{
    /// <summary>
    /// Lets an element be picked when every one of the filters allows it.
    /// </summary>
    public class ComposedByAndSelectionFilter : ISelectionFilter
    {
        private readonly IEnumerable<ISelectionFilter> _filters;

        public ComposedByAndSelectionFilter(IEnumerable<ISelectionFilter> filters)
        {
            _filters = filters;
        }

        public bool AllowElement(Element elem) => _filters.All(f => f.AllowElement(elem));

        public bool AllowReference(Reference reference, XYZ position) => _filters.All(f => f.AllowReference(reference, position));
    }
}
