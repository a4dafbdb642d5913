/*
 * Contract that turns a set of measurable elements into an indexed list of measurements.
 */
using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    public interface IMeasurementStrategy
    {
        IList<Measurement> Measure(IEnumerable<ElementMeasureBase> measurables);
    }
}
