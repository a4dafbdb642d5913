namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// Settings of a whole measure configuration, beside its rules.
    /// </summary>
    public class MeasureConfigurationSettings
    {
        public TotalMeasureDetails TotalMeasureDetails { get; set; } = new TotalMeasureDetails();
    }
}
