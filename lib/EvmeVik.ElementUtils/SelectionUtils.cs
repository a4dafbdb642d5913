using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Reads and sets the elements selected in the UI.
    /// </summary>
    public static class SelectionUtils
    {
        public static void ClearSelection(UIDocument uiDocument)
        {
            uiDocument?.Selection.SetElementIds(new List<ElementId>());
        }

        /// <summary>
        /// The selected elements of the given categories (integer ids).
        /// </summary>
        public static List<Element> GetElementsFromSelection(UIDocument uiDocument, List<int> categories)
        {
            return Selected(uiDocument).Where(e => e.Category != null && categories.Contains(e.Category.Id.IntegerValue)).ToList();
        }

        /// <summary>
        /// The selected elements the filter allows.
        /// </summary>
        public static List<Element> GetElementsFromSelection(UIDocument uiDocument, ISelectionFilter filter)
        {
            return Selected(uiDocument).Where(filter.AllowElement).ToList();
        }

        /// <summary>
        /// Selects the elements; with showElements, the view is turned to the first of them.
        /// </summary>
        public static void SelectElementsInDocument(UIDocument uiDocument, List<Element> elements, bool showElements)
        {
            var ids = elements.Where(e => e != null).Select(e => e.Id).ToList();
            uiDocument.Selection.SetElementIds(ids);
            if (showElements && ids.Count > 0)
                uiDocument.ShowElements(ids[0]);
        }

        private static IEnumerable<Element> Selected(UIDocument uiDocument)
        {
            if (uiDocument == null)
                return Enumerable.Empty<Element>();
            return uiDocument.Selection.GetElementIds().Select(uiDocument.Document.GetElement).Where(e => e != null);
        }
    

        /// <summary>
        /// Lets the user pick an element the filter accepts; null when the pick is cancelled and
        /// catchCancel is set.
        /// </summary>
        public static Element PromptUserToSelectInModel(this UIDocument uiDocument, ObjectType objectType, ISelectionFilter filter,
            string prompt, bool catchCancel)
        {
            try
            {
                Reference reference = uiDocument.Selection.PickObject(objectType, filter, prompt);
                return reference == null ? null : uiDocument.Document.GetElement(reference);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException) when (catchCancel)
            {
                return null;
            }
        }
}
}
