using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service
{
    /// <summary>
    /// Asks the user to pick one element the filter allows; a cancelled pick gives null.
    /// </summary>
    public class ElementPicker
    {
        private readonly UIDocument _uiDocument;
        private readonly ISelectionFilter _filter;

        public ElementPicker(UIDocument uiDocument) : this(uiDocument, null)
        {
        }

        public ElementPicker(UIDocument uiDocument, ISelectionFilter filter)
        {
            _uiDocument = uiDocument;
            _filter = filter;
        }

        public Element PickElement()
        {
            try
            {
                Reference reference = _uiDocument.Selection.PickObject(ObjectType.Element, _filter, "Pick an element");
                return _uiDocument.Document.GetElement(reference);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
        }
    }
}
