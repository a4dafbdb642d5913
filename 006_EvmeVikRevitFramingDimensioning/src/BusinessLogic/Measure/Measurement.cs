namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure
{
    /// <summary>
    /// One dimension to be made: its line, direction and references.
    /// </summary>
    public class Measurement : MeasurementBase
    {
    }
}
