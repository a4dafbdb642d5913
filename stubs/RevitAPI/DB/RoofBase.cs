// Stand-in for the Revit API: the base of roofs.
namespace Autodesk.Revit.DB
{
    public class RoofBase : HostObject
    {
    }
}
