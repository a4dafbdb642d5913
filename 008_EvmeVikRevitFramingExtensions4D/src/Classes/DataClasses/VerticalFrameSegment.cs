using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A vertical segment of a frame (a stud place, the centre of a T join): its curve with the
    /// members on it, and the bottom and top plate segments it stands between.
    /// </summary>
    public class VerticalFrameSegment
    {
        public string UID { get; set; }

        public string BottomUID { get; set; }

        public string TopUID { get; set; }

        public ProfileCurve ProfileCurve { get; set; }

        public List<FamilyInstance> GetAllBeams(Document doc)
        {
            return ProfileCurve?.GetAllBeams(doc) ?? new List<FamilyInstance>();
        }

        /// <summary>
        /// The first member still in the document; null for none.
        /// </summary>
        public FamilyInstance GetFirstFramingBeam(Document doc)
        {
            return GetAllBeams(doc).FirstOrDefault();
        }
    }
}
