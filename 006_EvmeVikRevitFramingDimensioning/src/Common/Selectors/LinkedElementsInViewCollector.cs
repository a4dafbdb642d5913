/*
 * Finds the elements of linked models that appear in the document's active view by running a 2D
 * custom export of that view through a recording context. The context follows the exporter's
 * callbacks, switching its current document as link nodes open and close and recording the
 * elements it meets inside links. GetVisibleElements then drops uncategorized entries, keeps one
 * entry per document path and id, and pairs each element with the host document.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.BimCore.Structures;
using EvmeVik.CollectionExtensions;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.FramingDimensioning.Common.Selectors
{
    public class LinkedElementsInViewCollector
    {
        private readonly UIDocument _uiDocument;
        private readonly Document _parentDocument;
        private readonly Application _app;
        private readonly View _activeView;

        internal LinkedElementsInViewCollector(UIDocument uidoc)
        {
            _uiDocument = uidoc;
            _app = uidoc.Application.Application;
            _parentDocument = uidoc.Document;
            // The active view is captured here, so the export covers whichever view was active
            // when the collector was created.
            _activeView = _parentDocument.ActiveView;
        }

        public List<ElementOrLinkedElement> GetVisibleElements()
        {
            VisibleElementContext ctx = new VisibleElementContext(_parentDocument);

            // Use the CustomExporter class to obtain visible elements per view
            CustomExporter ex = new CustomExporter(_parentDocument, ctx);

            // Annotation objects are included in the 2D export so that they also reach the context
            // callbacks.
            ex.Export2DIncludingAnnotationObjects = true;
            List<ElementId> elemFilters = new List<ElementId> { _activeView.Id };
            ex.Export(elemFilters);

            // An element can be recorded more than once, so entries are keyed by document path and
            // id together. Ids repeat across documents, so id 1234 in two different links stays as
            // two entries.
            return ctx.Elements
                        .Where(x => x.Category != null)
                        .DistinctByExt(x => new { x.Document.PathName, x.Id })
                        .Select(x => new ElementOrLinkedElement(x, _parentDocument))
                        .ToList();
        }
    }

    /// <summary>
    /// Receives export callbacks and records what the exporter visits. ParentDocument stays the
    /// host, while CurrentDocument points at the document whose elements are being visited.
    /// </summary>
    class VisibleElementContext : IExportContext2D
    {
        public Document ParentDocument;
        public Document CurrentDocument;
        /// <summary>
        /// Holds the host first, then each link document as it is entered, so a link placed twice
        /// appears twice.
        /// </summary>
        public List<Document> Documents;
        public List<Element> Elements;
        /// <summary>
        /// Records every id passed to either element callback, including host ids.
        /// </summary>
        public List<ElementId> ElementIds;

        /// <summary>
        /// True between OnLinkBegin and OnLinkEnd; OnElementBegin2D uses it to decide whether to
        /// keep an element.
        /// </summary>
        private bool _isLinkedDocument;

        internal VisibleElementContext(Document doc)
        {
            ParentDocument = doc;
            CurrentDocument = doc;
            Documents = new List<Document> { doc };
            Elements = new List<Element>();
            ElementIds = new List<ElementId>();
        }

        public bool Start()
        {
            return true;
        }
        public void Finish()
        {
        }
        public bool IsCanceled()
        {
            return false;
        }
        public RenderNodeAction OnViewBegin(ViewNode node)
        {
            return RenderNodeAction.Proceed;
        }

        public RenderNodeAction OnInstanceBegin(InstanceNode node)
        {
            // Skip the branch of the scene graph
            return RenderNodeAction.Skip;
        }
        public void OnInstanceEnd(InstanceNode node)
        {
        }
        public RenderNodeAction OnLinkBegin(LinkNode node)
        {
            // Track the linked Revit documents, starting with the primary document
            Document doc = node.GetDocument();
            Documents.Add(doc);
            CurrentDocument = doc;
            _isLinkedDocument = true;

            return RenderNodeAction.Proceed;
        }
        public void OnLinkEnd(LinkNode node)
        {
            // Return to the context of the active document after tallying the visible
            // elements in the linked document
            CurrentDocument = ParentDocument;
            _isLinkedDocument = false;
        }
        /// <summary>
        /// Face geometry is skipped because only element identity is recorded.
        /// </summary>
        public RenderNodeAction OnFaceBegin(FaceNode node)
        {
            return RenderNodeAction.Skip;
        }
        public void OnFaceEnd(FaceNode node)
        {
        }
        public void OnRPC(RPCNode node)
        {
        }
        public void OnLight(LightNode node)
        {
        }
        public void OnMaterial(MaterialNode node)
        {
        }
        public void OnPolymesh(PolymeshTopology node)
        {
        }
        // Collect only elements of linked documents
        public RenderNodeAction OnElementBegin2D(ElementNode node)
        {
            // The id is resolved in CurrentDocument, so inside a link it is looked up in the link
            // document, not the host.
            ElementIds.Add(node.ElementId);
            Element elem = CurrentDocument.GetElement(node.ElementId);
            // Link instances are never recorded but always proceed, so the exporter can enter the
            // link. Other host elements are skipped together with their geometry, and elements met
            // inside a link are recorded and proceed.
            if (elem is RevitLinkInstance == false)
            {
                if (_isLinkedDocument)
                {
                    Elements.Add(elem);
                }
                else
                {
                    return RenderNodeAction.Skip;
                }
            }
            return RenderNodeAction.Proceed;
        }
        public void OnElementEnd2D(ElementNode node)
        {
        }
        public RenderNodeAction OnFaceEdge2D(FaceEdgeNode node)
        {
            return RenderNodeAction.Proceed;
        }
        public RenderNodeAction OnFaceSilhouette2D(FaceSilhouetteNode node)
        {
            return RenderNodeAction.Proceed;
        }
        public RenderNodeAction OnCurve(CurveNode node)
        {
            return RenderNodeAction.Proceed;
        }

        public RenderNodeAction OnPolyline(PolylineNode node)
        {
            return RenderNodeAction.Proceed;

        }
        public void OnLineSegment(LineSegment segment)
        {

        }
        public void OnPolylineSegments(PolylineSegments segments)
        {

        }
        public void OnText(TextNode node)
        {

        }
        public void OnViewEnd(ElementId elementId)
        {

        }
        /// <summary>
        /// Unlike the 2D callback, this records every element without a link check, so host
        /// elements can reach Elements this way too.
        /// </summary>
        public RenderNodeAction OnElementBegin(ElementId elementId)
        {
            ElementIds.Add(elementId);
            Element elem = CurrentDocument.GetElement(elementId);
            Elements.Add(elem);

            return RenderNodeAction.Proceed;
        }
        public void OnElementEnd(ElementId elementId)
        {
        }
    }
}
