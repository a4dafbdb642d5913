/*
 * Prompts the user to pick elements, limited by the optional selection filter, and returns what
 * was picked from the open document. PickElement returns one Element, and Provide returns a list
 * wrapped as ElementOrLinkedElement. Both treat the user cancelling the pick as no pick rather
 * than letting the exception through.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service
{
    /// <summary>
    /// Asks the user to pick one element the filter allows, or several; a cancelled pick gives
    /// null, or none.
    /// </summary>
    public class ElementPicker : IValueProvider<bool, IEnumerable<ElementOrLinkedElement>>
    {
        private readonly UIDocument _uiDocument;
        /// <summary>
        /// Null when the one-argument constructor is used.
        /// </summary>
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
                // A cancelled pick returns null, so callers must check for it.
                return null;
            }
        }

        /// <summary>
        /// The elements picked in the open model (picks are not offered in linked models).
        /// </summary>
        public IEnumerable<ElementOrLinkedElement> Provide(bool measureElementsFromLinkedModels)
        {
            try
            {
                // Each reference is resolved in the open document, and each wrapper is paired with
                // that same document.
                return _uiDocument.Selection.PickObjects(ObjectType.Element, _filter, "Pick elements")
                    .Select(r => new ElementOrLinkedElement(_uiDocument.Document.GetElement(r), _uiDocument.Document)).ToList();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // A cancelled pick gives an empty list, not null, so callers can enumerate the
                // result directly.
                return new List<ElementOrLinkedElement>();
            }
        }
    }
}
