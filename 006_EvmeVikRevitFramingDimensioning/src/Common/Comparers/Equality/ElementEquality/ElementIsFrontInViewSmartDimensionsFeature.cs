using Autodesk.Revit.DB;
using EvmeVik.Common.Model;

namespace EvmeVik.Revit.FramingDimensioning.Common.Comparers.Equality.ElementEquality
{
    /// <summary>
    /// Gives groupings that depend on the view (whether an element is in front in it) their
    /// comparer for the view measured.
    /// </summary>
    public class ElementIsFrontInViewSmartDimensionsFeature
    {
        private readonly View _view;

        public ElementIsFrontInViewSmartDimensionsFeature(View view)
        {
            _view = view;
        }

        public void InitIfNeeded(DisplayModel<ElementComparerModel> grouping)
        {
            if (grouping?.Value?.ElementComparerByView != null)
                grouping.Value.ElementComparer = grouping.Value.ElementComparerByView(_view);
        }
    }
}
