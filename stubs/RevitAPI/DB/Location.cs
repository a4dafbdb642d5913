// Stand-in for the Revit API: where an element stands (a point or a curve).
namespace Autodesk.Revit.DB
{
    public abstract class Location
    {
    }
}
