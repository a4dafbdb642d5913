// Stand-in for the Revit API: the base of the nodes an export context is walked through.
namespace Autodesk.Revit.DB
{
    public abstract class RenderNode
    {
    }
}
