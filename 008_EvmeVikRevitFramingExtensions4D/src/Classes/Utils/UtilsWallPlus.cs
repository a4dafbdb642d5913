using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils
{
    public static class UtilsWallPlus
    {
        /// <summary>
        /// Sizes the segment's member slots to the count before its members are laid out again:
        /// the members of slots past the count are deleted, missing slots are added empty.
        /// </summary>
        public static void RemoveAddSegmentFramingBeams(EndFrameSegment segment, int count, Document doc)
        {
            RemoveAddSlots(segment.StudUniqueIds, count, doc);
        }

        public static void RemoveAddSegmentFramingBeams(VerticalFrameSegment segment, int count, Document doc)
        {
            RemoveAddSegmentFramingBeams(segment.ProfileCurve, count, doc);
        }

        public static void RemoveAddSegmentFramingBeams(ProfileCurve profileCurve, int count, Document doc)
        {
            RemoveAddSlots(profileCurve.BeamUniqueIds, count, doc);
        }

        private static void RemoveAddSlots(List<string> slots, int count, Document doc)
        {
            foreach (var uniqueId in slots.Skip(count).Where(x => !string.IsNullOrEmpty(x)))
            {
                var beam = doc.GetElement(uniqueId);
                if (beam != null)
                    doc.Delete(beam.Id);
            }

            if (slots.Count > count)
                slots.RemoveRange(count, slots.Count - count);
            while (slots.Count < count)
                slots.Add("");
        }
    }
}
