// Stand-in for the Revit API: an element of imported shape (IFC and the like).
namespace Autodesk.Revit.DB
{
    public class DirectShape : Element
    {
    }
}
