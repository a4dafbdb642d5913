// Stand-in for the Revit API: passes elements whose parameter value satisfies a rule.
namespace Autodesk.Revit.DB
{
    public class ElementParameterFilter : ElementFilter
    {
        private readonly FilterRule _rule;

        public ElementParameterFilter(FilterRule rule)
        {
            _rule = rule;
        }

        public override bool PassesElement(Element element) => _rule.ElementPasses(element);
    }
}
