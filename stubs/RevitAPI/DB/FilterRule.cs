// Stand-in for the Revit API: the base of parameter filter rules.
namespace Autodesk.Revit.DB
{
    public abstract class FilterRule
    {
        public abstract bool ElementPasses(Element element);
    }
}
