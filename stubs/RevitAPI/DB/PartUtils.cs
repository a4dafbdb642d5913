// Stand-in for the Revit API: parts and their makers. Divisions are recorded on the maker; the
// stand-in has no geometry kernel to cut the parts themselves.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class PartUtils
    {
        public static PartMaker DivideParts(Document document, ICollection<ElementId> elementIdsToDivide,
            ICollection<ElementId> intersectingReferenceIds, IList<Curve> curveArray, ElementId sketchPlaneId) =>
            document.AddElement(new PartMaker { DividedIds = elementIdsToDivide.ToList(), Curves = curveArray.ToList() });

        public static PartMaker GetAssociatedPartMaker(Document document, ElementId elementId) =>
            document.Elements.OfType<PartMaker>().LastOrDefault(m => m.DividedIds.Contains(elementId));

        /// <summary>A merged part is one made from more than one source part.</summary>
        public static bool IsMergedPart(Part part) => part.MergedIds.Count > 1;

        public static ICollection<ElementId> GetMergedParts(Part part) => part.MergedIds.ToList();

        public static PartMakerMethodToDivideVolumes GetPartMakerMethodToDivideVolumeFW(Document document, ElementId partMakerId) =>
            (document.GetElement(partMakerId) as PartMaker)?.DivideVolumes;
    }
}
