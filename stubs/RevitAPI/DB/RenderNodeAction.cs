// Stand-in for the Revit API: whether an export context goes into a node or skips it.
namespace Autodesk.Revit.DB
{
    public enum RenderNodeAction
    {
        Proceed,
        Skip,
    }
}
