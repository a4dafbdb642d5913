// Stand-in for the Revit API: a duct.
namespace Autodesk.Revit.DB.Mechanical
{
    public class Duct : MEPCurve
    {
    }
}
