// Stand-in for the Revit API: a roof by extrusion.
namespace Autodesk.Revit.DB
{
    public class ExtrusionRoof : RoofBase
    {
    }
}
