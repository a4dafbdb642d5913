/*
 * Holds one rule's settings for whether and how measurements are drawn. The constructor fills in
 * new display and text-note objects and default sides, so a fresh instance has these set without
 * extra setup.
 */
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.WorkshopDrawings.TextNote;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class MeasurementDetailsBase
    {
        public bool Measure { get; set; }
        public MeasureSide MeasurementsSide { get; set; }
        /// <summary>
        /// A horizontal dimension is placed above or below, so its side is a vertical direction;
        /// the vertical dimension's side is horizontal for the same reason.
        /// </summary>
        public VerticalDirection HorizontalDimensionSide { get; set; }
        public HorizontalDirection VerticalDimensionSide { get; set; }
        public DisplayModel DimensionType { get; set; }
        public TextNoteText TextNoteText { get; set; }
        public DisplayModel TagType { get; set; }
        public bool OnlyMeasureTwoReferencesClosestToStartEnd { get; set; }
        public bool DontAddReferencesFromTotalMeasurements { get; set; }

        public MeasurementDetailsBase()
        {
            Initialize();
        }

        private void Initialize()
        {
            DimensionType = new DisplayModel();
            TagType = new DisplayModel();
            MeasurementsSide = MeasureSide.Left;
            HorizontalDimensionSide = VerticalDirection.Bottom;
            VerticalDimensionSide = HorizontalDirection.Left;
            TextNoteText = new TextNoteText();
        }
    }
}
