// Stand-in for the Revit API: passes element types (or, inverted, elements that are not types).
namespace Autodesk.Revit.DB
{
    public class ElementIsElementTypeFilter : ElementFilter
    {
        private readonly bool _inverted;

        public ElementIsElementTypeFilter(bool inverted)
        {
            _inverted = inverted;
        }

        public override bool PassesElement(Element element) => (element is ElementType) != _inverted;
    }
}
