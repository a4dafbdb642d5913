using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Nogging
{
    public static class VerticalFreeNoggingsFromHorSplitter
    {
        /// <summary>
        /// The stud (or T join) segment a member belongs to: a stud split by free noggings keeps
        /// all its pieces on its segment. Null for a member of no such segment.
        /// </summary>
        public static VerticalFrameSegment GetVerticalOriginalSegmentFromSplitedStudInstaceUid(TotalFrame frame, Document doc, string uniqueId)
        {
            if (string.IsNullOrEmpty(uniqueId))
                return null;
            return frame.GetStudSegments(true).FirstOrDefault(x => x.ProfileCurve?.BeamUniqueIds.Contains(uniqueId) == true);
        }
    }
}
