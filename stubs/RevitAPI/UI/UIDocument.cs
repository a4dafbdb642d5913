// Stand-in for the Revit API: a document as the UI shows it, with its selection.
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace Autodesk.Revit.UI
{
    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Application = new UIApplication(document.Application) { ActiveUIDocument = this };
            Selection = new Selection.Selection(document);
        }

        internal UIDocument(Document document, UIApplication application)
        {
            Document = document;
            Application = application;
            Selection = new Selection.Selection(document);
        }

        public Document Document { get; }
        public UIApplication Application { get; }
        public Selection.Selection Selection { get; }

        public View ActiveView
        {
            get => Document.ActiveView;
            set => Document.ActiveView = value;
        }

        /// <summary>Nothing to redraw in the stand-in.</summary>
        public void RefreshActiveView()
        {
        }

        /// <summary>There is no screen to zoom: the stand-in does nothing.</summary>
        public void ShowElements(ElementId elementId)
        {
        }

        public void ShowElements(ICollection<ElementId> elementIds)
        {
        }

        public void ShowElements(Element element)
        {
        }
    }
}
