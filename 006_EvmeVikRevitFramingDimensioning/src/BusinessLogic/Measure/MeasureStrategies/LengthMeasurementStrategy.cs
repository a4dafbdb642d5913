using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    /// <summary>
    /// Measures an element's length: between its end faces along its location line.
    /// </summary>
    public class LengthMeasurementStrategy : SizeMeasurementStrategy
    {
        public LengthMeasurementStrategy(MeasureSide measureSide) : base(measureSide)
        {
        }

        protected override XYZ Direction(ElementWithFaceMeasure measurable) => LocationDirection(measurable);
    }
}
