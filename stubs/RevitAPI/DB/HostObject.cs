// Stand-in for the Revit API: an element that hosts others (walls, floors, roofs, ceilings).
namespace Autodesk.Revit.DB
{
    public class HostObject : Element
    {
    }
}
