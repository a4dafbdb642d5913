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
    

        /// <summary>
        /// The parts made from this element (a host, or a part by dividing it), and those made
        /// from them in turn.
        /// </summary>
        public static List<Part> GetAllParts(this Element part)
        {
            var result = new List<Part>();
            if (part?.Document == null)
                return result;
            var all = GetAllParts(part.Document);
            var sources = new HashSet<ElementId> { part.Id };
            for (bool added = true; added;)
            {
                var children = all.Where(p => !sources.Contains(p.Id) && p.GetSourceElementIds().Any(s => sources.Contains(s.HostElementId))).ToList();
                added = children.Count > 0;
                foreach (Part child in children)
                {
                    sources.Add(child.Id);
                    result.Add(child);
                }
            }
            return result;
        }

        /// <summary>
        /// This part and the parts made from it that have been divided (a part maker holds their
        /// division).
        /// </summary>
        public static List<Part> GetAllPartsHavingSplits(this Part part)
        {
            if (part?.Document == null)
                return new List<Part>();
            return new[] { part }.Concat(GetAllParts(part))
                .Where(p => PartUtils.GetAssociatedPartMaker(p.Document, p.Id) != null)
                .ToList();
        }

        /// <summary>
        /// True for a part that has been divided further.
        /// </summary>
        public static bool IsElementPartAndIsPartSplitted(this Element element)
        {
            return element is Part part && (PartUtils.GetAssociatedPartMaker(part.Document, part.Id) != null || GetAllParts(part).Count > 0);
        }
}
}
