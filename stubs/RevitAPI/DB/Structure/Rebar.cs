// Stand-in for the Revit API: a rebar set.
namespace Autodesk.Revit.DB.Structure
{
    public class Rebar : Element
    {
    }
}
