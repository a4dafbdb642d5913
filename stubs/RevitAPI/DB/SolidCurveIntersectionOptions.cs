// Stand-in for the Revit API: options of Solid.IntersectWithCurve (the defaults are all that is used).
namespace Autodesk.Revit.DB
{
    public class SolidCurveIntersectionOptions
    {
    }
}
