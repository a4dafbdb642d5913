// Stand-in for the Revit API: a conduit.
namespace Autodesk.Revit.DB.Electrical
{
    public class Conduit : MEPCurve
    {
    }
}
