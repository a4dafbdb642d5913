// Stand-in for the Revit API: passes what both filters pass.
namespace Autodesk.Revit.DB
{
    public class LogicalAndFilter : ElementFilter
    {
        private readonly ElementFilter _first;
        private readonly ElementFilter _second;

        public LogicalAndFilter(ElementFilter filter1, ElementFilter filter2)
        {
            _first = filter1;
            _second = filter2;
        }

        public override bool PassesElement(Element element) => _first.PassesElement(element) && _second.PassesElement(element);
    }
}
