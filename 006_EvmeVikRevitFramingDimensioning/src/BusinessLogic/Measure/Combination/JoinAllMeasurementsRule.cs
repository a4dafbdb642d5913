/*
 * Groups measurements only by whether their lines are parallel, so the base class merges every
 * parallel set into one, however far apart the lines stand.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination
{
    /// <summary>
    /// Joins all measurements of one direction into one.
    /// </summary>
    public class JoinAllMeasurementsRule : MeasurementGroupJoinRule
    {
        /// <summary>
        /// Group order follows the first appearance of each direction in the input.
        /// </summary>
        protected override IEnumerable<IEnumerable<Measurement>> Group(IList<Measurement> measurements) =>
            measurements.GroupBy(m => m.MeasureLine.Direction, new ParallelVectorEqualityComparer());
    }
}
