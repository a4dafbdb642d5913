using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementExtentions
{
    /// <summary>
    /// A document taking part in a task: the open document (no link instance) or a linked one
    /// with the link instance that places it in the open document.
    /// </summary>
    public class DocumentInfo
    {
        public DocumentInfo(Document doc, RevitLinkInstance linkDocInst)
        {
            Doc = doc;
            LinkDocInst = linkDocInst;
        }

        public Document Doc { get; }
        public RevitLinkInstance LinkDocInst { get; }
        public string DocTitle => Doc?.Title ?? "";

        /// <summary>
        /// A point of this document in the open document's coordinates (through the link
        /// instance's transform); with inverse, the other way round. Points of the open document
        /// stay as they are.
        /// </summary>
        public XYZ OfPointInMainDocument(XYZ point, bool inverse = false)
        {
            if (point == null || LinkDocInst == null)
                return point;
            Transform transform = LinkDocInst.GetTransform();
            return inverse ? transform.Inverse.OfPoint(point) : transform.OfPoint(point);
        }

        /// <summary>
        /// The same for a vector.
        /// </summary>
        public XYZ OfVectorInMainDocument(XYZ vector, bool inverse = false)
        {
            if (vector == null || LinkDocInst == null)
                return vector;
            Transform transform = LinkDocInst.GetTransform();
            return inverse ? transform.Inverse.OfVector(vector) : transform.OfVector(vector);
        }

        /// <summary>
        /// The document placed by the link instance with this unique id; null when none is.
        /// </summary>
        public static DocumentInfo GetLinkedDocument(List<DocumentInfo> documents, string linkInstanceUniqueId)
        {
            return documents?.FirstOrDefault(d => d.LinkDocInst != null && d.LinkDocInst.UniqueId == linkInstanceUniqueId);
        }
    }
}
