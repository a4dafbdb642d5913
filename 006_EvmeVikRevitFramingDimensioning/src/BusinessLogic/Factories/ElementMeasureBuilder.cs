using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories
{
    /// <summary>
    /// Picks the rule of a configuration an element is measured by: the first rule of the
    /// element's category whose filters let it through and that measures anything.
    /// </summary>
    public class ElementMeasureBuilder
    {
        private readonly MeasureConfiguration _configuration;

        public ElementMeasureBuilder(MeasureConfiguration configuration)
        {
            _configuration = configuration;
        }

        public MeasureRule GetRule(Element element) =>
            element?.Category == null
                ? null
                : _configuration.GetRules().FirstOrDefault(r => r != null && r.Category == element.Category.Id.IntegerValue && r.HasAnyMeasure() &&
                                                                (r.CommonDetails?.Filters == null || r.CommonDetails.Filters.AllowElement(element)));
    }
}
