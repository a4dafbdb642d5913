/*
 * Measurement details that add a join flag and a grouping configuration, which the constructor
 * creates so it starts non-null.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class MeasurementDetails : MeasurementDetailsBase
    {
        public MeasurementDetails()
        {
            Grouping = new GroupingConfiguration();
        }

        public bool JoinMeasurements { get; set; }
        public GroupingConfiguration Grouping { get; set; }
    }
}
