using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.CreateUpdate
{
    public static class ProfileInsertLineCalculator
    {
        /// <summary>
        /// The member of the plate segment in the given role (its mark names the stud type; a
        /// segment whose members carry no mark offers its first), with the start of its location
        /// line; null when the segment has no member.
        /// </summary>
        public static PointAndElement GetConnectedElement(TotalFrame frame, Document doc, ProfileSegment segment, StudType studType)
        {
            var beams = segment.ProfileCurve?.GetAllBeams(doc);
            if (beams == null || beams.Count == 0)
                return null;
            string Mark(Element x) => x.get_Parameter(BuiltInParameter.ALL_MODEL_MARK)?.AsString();
            var beam = beams.FirstOrDefault(x => Mark(x) == studType.ToString())
                       ?? (beams.All(x => string.IsNullOrEmpty(Mark(x))) ? beams[0] : null);
            return beam == null ? null : new PointAndElement(((LocationCurve)beam.Location).Curve.GetEndPoint(0), beam);
        }
    }
}
