/*
 * Holds one view's measurement settings within a rule: its view type, separate horizontal,
 * vertical and length details, grouping options and a tag type. The constructor fills every detail
 * object, so none start null, though the setters can replace them later.
 */
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class MeasureDetails
    {
        /// <summary>
        /// Starts as the none display model rather than null.
        /// </summary>
        public DisplayModel TagType { get; set; } = DisplayModel.GetNone();

        public MeasureDetails()
        {
            Initialize();
        }

        private void Initialize()
        {
            HorizontalDetails = new MeasurementDetails();
            VerticalDetails = new MeasurementDetails();
            LengthDetails = new MeasurementDetails();
            Grouping = new GroupingConfiguration();
        }

        /// <summary>
        /// Represents the name of the associated view in the combo box *MainMeasureDetailsTabs*
        /// </summary>
        /// <example>
        /// "left", "right", "front", "bottom", "top", "length", "default"
        /// </example>
        public string Name { get; set; }

        public ElementViewType ViewType { get; set; }

        public bool JoinDimensionsBetweenMeasureDetailsTabs { get; set; }

        public GroupingConfiguration Grouping { get; set; }

        public MeasurementDetails HorizontalDetails { get; set; }
        public MeasurementDetails VerticalDetails { get; set; }
        public MeasurementDetails LengthDetails { get; set; }
    }
}
