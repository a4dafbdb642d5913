using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base
{
    /// <summary>
    /// One dimension to be made: its line, direction and references.
    /// </summary>
    public class Measurement : MeasurementBase
    {
    }
}
