using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Deletes elements and tells where they come from.
    /// </summary>
    public static class DocumentUtils
    {
        /// <summary>
        /// DocumentRefreshUtils.RegenerateDocument, for callers that import this class statically
        /// (a static import does not bring in extension methods as plain names).
        /// </summary>
        public static void RegenerateDocument(Document document) => DocumentRefreshUtils.RegenerateDocument(document);

        /// <summary>
        /// Deletes the element (and what depends on it) from its document; the ids deleted, or
        /// an empty list when there was nothing to delete.
        /// </summary>
        public static ICollection<ElementId> DeleteElement(this Element element)
        {
            return element?.Document == null ? new List<ElementId>() : DeleteElement(element.Document, element);
        }

        public static ICollection<ElementId> DeleteElement(Document document, Element element)
        {
            if (document == null || element == null || document.GetElement(element.Id) == null)
                return new List<ElementId>();
            return document.Delete(element.Id);
        }

        /// <summary>
        /// Deletes the elements that still stand in the document; the ids deleted.
        /// </summary>
        public static ICollection<ElementId> DeleteElements<T>(IEnumerable<T> elements, Document document) where T : Element
        {
            var ids = elements?.Where(e => e != null && document.GetElement(e.Id) != null).Select(e => e.Id).Distinct().ToList();
            return ids == null || ids.Count == 0 ? new List<ElementId>() : document.Delete(ids);
        }

        public static ICollection<ElementId> Delete<T>(IEnumerable<T> elements, Document document) where T : Element
        {
            return DeleteElements(elements, document);
        }

        /// <summary>
        /// True when the element comes from a linked model rather than the document open in the
        /// UI.
        /// </summary>
        public static bool IsElementLinked(this Element element, UIDocument uiDocument)
        {
            return element != null && uiDocument != null && IsElementLinked(element, uiDocument.Document);
        }

        public static bool IsElementLinked(this Element element, Document document)
        {
            return element != null && document != null && !ReferenceEquals(element.Document, document);
        }
    

        /// <summary>
        /// The link instances placed in the document.
        /// </summary>
        public static List<RevitLinkInstance> GetLinkedDocumentsInstances(this Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>().ToList();
        }

        /// <summary>
        /// True when both are one model (the same object, or the same title and path).
        /// </summary>
        public static bool IsDocumentsEqual(this Document document, Document other)
        {
            return new Comparers.DocumentComparision().Equals(document, other);
        }

        /// <summary>
        /// The element of the id in the document or, when it has none, in the first linked
        /// document that has one.
        /// </summary>
        public static Element GetElementFromDocumentOrLinkedDocuments(this Document document, ElementId id)
        {
            return document.GetElement(id) ?? GetLinkedDocumentsInstances(document)
                .Select(link => link.GetLinkDocument()?.GetElement(id))
                .FirstOrDefault(e => e != null);
        }
}
}
