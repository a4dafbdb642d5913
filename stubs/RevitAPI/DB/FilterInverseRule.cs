// Stand-in for the Revit API: passes what the inner rule does not.
namespace Autodesk.Revit.DB
{
    public class FilterInverseRule : FilterRule
    {
        private readonly FilterRule _innerRule;

        public FilterInverseRule(FilterRule innerRule)
        {
            _innerRule = innerRule;
        }

        public override bool ElementPasses(Element element) => !_innerRule.ElementPasses(element);
    }
}
