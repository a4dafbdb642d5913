using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils.StorageClasses;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile
{
    /// <summary>
    /// The line a frame segment is framed along (kept as its two ends, so it is stored with the
    /// frame) and the member slots placed on it, in order; an empty slot holds "".
    /// </summary>
    public class ProfileCurve
    {
        public ProfileCurve()
        {
        }

        public ProfileCurve(Curve curve)
        {
            SetCurve(curve);
        }

        public XYZPoint Start { get; set; } = new XYZPoint();

        public XYZPoint End { get; set; } = new XYZPoint();

        public List<string> BeamUniqueIds { get; set; } = new List<string>();

        public XYZ GetStartPoint()
        {
            return Start.GetXYZ();
        }

        public XYZ GetEndPoint()
        {
            return End.GetXYZ();
        }

        public Line GetLine()
        {
            return Line.CreateBound(GetStartPoint(), GetEndPoint());
        }

        public Curve GetCurve()
        {
            return GetLine();
        }

        public void SetCurve(Curve curve)
        {
            Start = new XYZPoint(curve.GetEndPoint(0));
            End = new XYZPoint(curve.GetEndPoint(1));
        }

        /// <summary>
        /// The direction from start to end.
        /// </summary>
        public XYZ GetVector()
        {
            return (GetEndPoint() - GetStartPoint()).Normalize();
        }

        /// <summary>
        /// The members of the slots still in the document, in slot order.
        /// </summary>
        public List<FamilyInstance> GetAllBeams(Document doc)
        {
            return BeamUniqueIds.Where(x => !string.IsNullOrEmpty(x)).Select(doc.GetElement).OfType<FamilyInstance>().ToList();
        }

        /// <summary>
        /// Deletes the members of all slots and leaves no slot.
        /// </summary>
        public void RemoveAllBeams(Document doc)
        {
            foreach (var beam in GetAllBeams(doc))
                doc.Delete(beam.Id);
            BeamUniqueIds.Clear();
        }
    }
}
