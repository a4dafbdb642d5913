// Stand-in for the Revit API: an element reached by an export.
namespace Autodesk.Revit.DB
{
    public class ElementNode : RenderNode
    {
        internal ElementNode(ElementId elementId)
        {
            ElementId = elementId;
        }

        public ElementId ElementId { get; }
    }
}
