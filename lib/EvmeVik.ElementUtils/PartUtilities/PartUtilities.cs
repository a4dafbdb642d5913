using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils.PartUtilities
{
    /// <summary>
    /// Reads the parts of a document and the elements they were made from.
    /// </summary>
    public static class PartUtilities
    {
        public static List<Part> GetAllParts(Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(Part)).Cast<Part>().ToList();
        }

        /// <summary>
        /// The element the part was made from (the first when several); a part made from another
        /// part leads on to that part's source. Null when it is not known.
        /// </summary>
        public static Element GetPartsHost(Part part)
        {
            Element source = part;
            for (int depth = 0; depth < 16 && source is Part current; depth++)
            {
                var id = current.GetSourceElementIds().FirstOrDefault()?.HostElementId;
                source = id == null ? null : current.Document.GetElement(id);
            }
            return source;
        }
    }
}
