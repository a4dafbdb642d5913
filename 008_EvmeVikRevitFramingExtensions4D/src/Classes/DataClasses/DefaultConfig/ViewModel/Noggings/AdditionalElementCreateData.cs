using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.VerticalHoles;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// An additional element of a frame as the user set it up: the members it runs between, the
    /// member its offset is measured from, its offsets and nogging settings, and the segment
    /// holding the members it was built as.
    /// </summary>
    public class AdditionalElementCreateData
    {
        public AdditionalElementType AddType { get; set; } = AdditionalElementType.Horizontal;

        public LineBeamAndSegmentUID StartSegment { get; set; } = new LineBeamAndSegmentUID();

        public LineBeamAndSegmentUID EndSegment { get; set; } = new LineBeamAndSegmentUID();

        public LineBeamAndSegmentUID MeasureFromSegment { get; set; } = new LineBeamAndSegmentUID();

        public FrameSegment CreatedSegment { get; set; } = new FrameSegment();

        public NoggingSettings NoggingSettings { get; set; } = new NoggingSettings();

        public double DistanceFromMeasureSegment { get; set; }

        /// <summary>
        /// The end's distance from the measure member (diagonals).
        /// </summary>
        public double DistanceFromMeasureSegment2 { get; set; }

        public double StartOffset { get; set; }

        public double EndOffset { get; set; }

        /// <summary>
        /// Added to the offset measured from an element the user picked.
        /// </summary>
        public double OffsetFromSelectedElement { get; set; }

        /// <summary>
        /// The offset is measured at a face of the layer that lies away from its centre (a
        /// sloped frame), so it must be shifted by the level delta.
        /// </summary>
        public bool IsOffsetTypeRecalculationNeeded(double slope, double layerWidth)
        {
            return !GetOffsetLevelDelta(slope, layerWidth).IsZero();
        }

        /// <summary>
        /// The distance from the measure member on the members' centre line: the distance as set,
        /// measured at the configured face of the layer, plus that face's shift.
        /// </summary>
        public double GetDistanceFromMeasureSegment(double slope, double layerWidth, double distance)
        {
            if (IsOffsetTypeRecalculationNeeded(slope, layerWidth))
                distance += GetOffsetLevelDelta(slope, layerWidth);
            return distance;
        }

        /// <summary>
        /// Offsets start at the lower member (the upper one for arrays counted from the top). When
        /// another member than these two was chosen to measure from, this is the signed distance
        /// from the base member to it in the measuring direction; zero otherwise.
        /// </summary>
        public double GetMeasureToDeltaInVector(Document doc, TotalFrame frame)
        {
            if (MeasureFromSegment == null || (MeasureFromSegment.SegmentLine == null && string.IsNullOrEmpty(MeasureFromSegment.SegmentBeamUID)))
                return 0;
            if (!string.IsNullOrEmpty(MeasureFromSegment.SegmentBeamUID)
                && (MeasureFromSegment.SegmentBeamUID == StartSegment.SegmentBeamUID || MeasureFromSegment.SegmentBeamUID == EndSegment.SegmentBeamUID))
                return 0;

            var fromTop = NoggingSettings.Settings.Array1.ArrayDirection.IsFromTop();
            var baseSegment = fromTop ? EndSegment : StartSegment;
            var otherSegment = fromTop ? StartSegment : EndSegment;
            foreach (var segment in new[] { baseSegment, otherSegment, MeasureFromSegment })
            {
                if (segment.SegmentLine == null)
                    segment.GetSegmentBeamAndRefreshInfo(doc, frame);
                if (segment.SegmentLine == null)
                    return 0;
            }

            var basePoint = baseSegment.SegmentLine.Evaluate(0.5, true);
            var direction = otherSegment.SegmentLine.MakeLineUnbound().GetPointProjected(basePoint) - basePoint;
            if (direction.IsZeroLength())
                return 0;
            var measurePoint = MeasureFromSegment.SegmentLine.MakeLineUnbound().GetPointProjected(basePoint);
            return basePoint.GetDistanceInVerctorWithSign(measurePoint, direction);
        }

        private double GetOffsetLevelDelta(double slope, double layerWidth)
        {
            var array = NoggingSettings.Settings.Array1;
            return array.GetOffsetLevelDelta(layerWidth, slope, array.OffsetMeasurementLevel, NoggingSettings.Settings.ExternalInternalType);
        }
    }
}
