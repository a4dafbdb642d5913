// Stand-in for the Revit API: the base of the element filters a collector applies.
namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        public abstract bool PassesElement(Element element);
    }
}
