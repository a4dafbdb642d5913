// Stand-in for the Revit API: a cable tray.
namespace Autodesk.Revit.DB.Electrical
{
    public class CableTray : MEPCurve
    {
    }
}
