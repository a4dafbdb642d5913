/*
 * Contract that combines a sequence of measurements into a new sequence, with the whole measured
 * system passed in as context.
 */
using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination
{
    public interface IMeasurementJoinStrategy
    {
        IEnumerable<Measurement> JoinMeasurements(IEnumerable<Measurement> measurements, ElementMeasureBase wholeSystem);
    }
}
