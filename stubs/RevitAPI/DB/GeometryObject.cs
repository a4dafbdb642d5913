// Stand-in for the Revit API: the base of curves, faces, edges and solids.
namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject
    {
    }
}
