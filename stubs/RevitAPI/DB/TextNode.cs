// Stand-in for the Revit API: a node of a 2D export; the stand-in's export never produces one.
namespace Autodesk.Revit.DB
{
    public class TextNode : RenderNode
    {
        private TextNode() { }
    }
}
