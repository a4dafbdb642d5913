// Stand-in for the Revit API: the type of a host object (wall, floor, roof types).
namespace Autodesk.Revit.DB
{
    public class HostObjAttributes : ElementType
    {
    }
}
