// Stand-in for the Revit API: the base of floors and ceilings.
namespace Autodesk.Revit.DB
{
    public class CeilingAndFloor : HostObject
    {
    }
}
