// Stand-in for the Revit API: a roof by footprint.
namespace Autodesk.Revit.DB
{
    public class FootPrintRoof : RoofBase
    {
    }
}
