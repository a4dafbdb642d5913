// Stand-in for the Revit API: a truss.
namespace Autodesk.Revit.DB.Structure
{
    public class Truss : Element
    {
    }
}
