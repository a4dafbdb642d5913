/*
 * A join strategy that returns the input sequence itself without enumerating it.
 */
using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination
{
    /// <summary>
    /// Leaves the measurements as they are.
    /// </summary>
    public class EmptyMeasurementJoinStrategy : IMeasurementJoinStrategy
    {
        /// <summary>
        /// The wholeSystem argument is ignored.
        /// </summary>
        public IEnumerable<Measurement> JoinMeasurements(IEnumerable<Measurement> measurements, ElementMeasureBase wholeSystem) => measurements;
    }
}
