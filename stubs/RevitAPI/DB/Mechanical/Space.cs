// Stand-in for the Revit API: an MEP space.
namespace Autodesk.Revit.DB.Mechanical
{
    public class Space : Element
    {
    }
}
