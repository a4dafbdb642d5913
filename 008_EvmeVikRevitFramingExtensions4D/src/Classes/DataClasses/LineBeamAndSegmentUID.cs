using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Geometry;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A frame segment's line with the member placed on it, by the segment's id.
    /// </summary>
    public class LineBeamAndSegmentUID
    {
        /// <summary>
        /// Not stored: taken again from the member (GetSegmentBeamAndRefreshInfo).
        /// </summary>
        [XmlIgnore]
        public Line SegmentLine { get; set; }

        [XmlIgnore]
        public FamilyInstance SegmentBeam { get; set; }

        public string SegmentBeamUID { get; set; }

        /// <summary>
        /// Where the user picked the member.
        /// </summary>
        [XmlIgnore]
        public XYZ PickedSegmentPoint { get; set; }

        /// <summary>
        /// PickedSegmentPoint as stored: vertical and diagonal elements are placed by it again.
        /// </summary>
        public XYZPoint PickedPoint
        {
            get => PickedSegmentPoint == null ? null : new XYZPoint(PickedSegmentPoint);
            set => PickedSegmentPoint = value?.GetXYZ();
        }

        /// <summary>
        /// Finds the member by its unique id and takes its line again; a member no longer in the
        /// document leaves the segment as it was.
        /// </summary>
        public FamilyInstance GetSegmentBeamAndRefreshInfo(Document doc, TotalFrame frame, bool refreshLine = true)
        {
            var beam = string.IsNullOrEmpty(SegmentBeamUID) ? null : doc.GetElement(SegmentBeamUID) as FamilyInstance;
            if (beam == null)
                return SegmentBeam;

            SegmentBeam = beam;
            if (refreshLine || SegmentLine == null)
                SegmentLine = beam.GetLocationCurveLineAsCopy();
            return beam;
        }

        public FamilyInstance GetSegmentBeamAndRefreshInfo(Document doc, WallFramingManager frameManager)
        {
            return GetSegmentBeamAndRefreshInfo(doc, frameManager.Frame);
        }
    }
}
