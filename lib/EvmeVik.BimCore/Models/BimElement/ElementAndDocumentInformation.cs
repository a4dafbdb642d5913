/*
 * Pairs elements with the document information they came from; ConvertToList pairs a whole batch
 * with one document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;

namespace EvmeVik.BimCore.Models.BimElement
{
    /// <summary>
    /// An element with the document it was read from.
    /// </summary>
    public class ElementAndDocumentInformation
    {
        public Element E { get; set; }
        public DocumentInfo DocInfo { get; set; }

        public static List<ElementAndDocumentInformation> ConvertToList(DocumentInfo documentInfo, List<Element> elements)
        {
            // Null elements are dropped, so the result may be shorter than the input.
            return elements.Where(e => e != null).Select(e => new ElementAndDocumentInformation { E = e, DocInfo = documentInfo }).ToList();
        }
    }
}
