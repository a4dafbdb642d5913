// Stand-in for the Revit API: the Autodesk.Revit.DB.Fabrication namespace, which a file imports
// but takes nothing from; this internal marker only makes the namespace exist.
namespace Autodesk.Revit.DB.Fabrication
{
    internal static class FabricationNamespace
    {
    }
}
