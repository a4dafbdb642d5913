// Stand-in for the Revit API: a link instance reached by an export, with the linked document.
namespace Autodesk.Revit.DB
{
    public class LinkNode : RenderNode
    {
        private readonly Document _document;

        internal LinkNode(Document document)
        {
            _document = document;
        }

        public Document GetDocument() => _document;
    }
}
