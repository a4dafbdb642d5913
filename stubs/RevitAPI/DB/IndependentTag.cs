// Stand-in for the Revit API: a tag of an element in a view.
namespace Autodesk.Revit.DB
{
    public class IndependentTag : Element
    {
    }
}
