// Stand-in for the Revit API: a floor slab.
namespace Autodesk.Revit.DB
{
    public class Floor : CeilingAndFloor
    {
    }
}
