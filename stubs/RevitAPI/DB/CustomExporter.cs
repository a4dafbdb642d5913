// Stand-in for the Revit API: walks the elements of views through an export context. The walk
// gives each element of the view (ElementNode), and for a link instance the linked model's
// elements between OnLinkBegin and OnLinkEnd; it draws no geometry (no faces, curves or text).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CustomExporter
    {
        private readonly Document _document;
        private readonly IExportContext2D _context;

        public CustomExporter(Document document, IExportContext2D context)
        {
            _document = document;
            _context = context;
        }

        public bool Export2DIncludingAnnotationObjects { get; set; }

        public void Export(IList<ElementId> viewIds)
        {
            if (!_context.Start()) return;
            foreach (ElementId viewId in viewIds)
            {
                if (_context.OnViewBegin(null) == RenderNodeAction.Skip) continue;
                foreach (Element element in new FilteredElementCollector(_document, viewId).ToList())
                {
                    if (_context.IsCanceled()) break;
                    if (Visit(element) == RenderNodeAction.Proceed && element is RevitLinkInstance link && link.GetLinkDocument() != null)
                    {
                        var node = new LinkNode(link.GetLinkDocument());
                        if (_context.OnLinkBegin(node) == RenderNodeAction.Proceed)
                            foreach (Element linked in new FilteredElementCollector(link.GetLinkDocument()).WhereElementIsNotElementType()
                                         .Where(e => !(e is View)).ToList())
                                Visit(linked);
                        _context.OnLinkEnd(node);
                    }
                }
                _context.OnViewEnd(viewId);
            }
            _context.Finish();
        }

        private RenderNodeAction Visit(Element element)
        {
            RenderNodeAction action;
            if (Export2DIncludingAnnotationObjects)
            {
                var node = new ElementNode(element.Id);
                action = _context.OnElementBegin2D(node);
                _context.OnElementEnd2D(node);
            }
            else
            {
                action = _context.OnElementBegin(element.Id);
                _context.OnElementEnd(element.Id);
            }
            return action;
        }
    }
}
