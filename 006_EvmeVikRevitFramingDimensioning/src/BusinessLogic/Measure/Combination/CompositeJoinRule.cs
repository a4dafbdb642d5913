/*
 * Chains join strategies: each strategy receives the output of the previous one, in the order
 * given, and all of them get the same wholeSystem.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination
{
    /// <summary>
    /// Applies its join strategies one after the other.
    /// </summary>
    public class CompositeJoinRule : IMeasurementJoinStrategy
    {
        private readonly List<IMeasurementJoinStrategy> _strategies;

        public CompositeJoinRule(IEnumerable<IMeasurementJoinStrategy> strategies)
        {
            _strategies = strategies.ToList();
        }

        /// <summary>
        /// With no strategies, Aggregate returns the input unchanged. With a unique filter followed
        /// by a join rule, the join works on the filtered result.
        /// </summary>
        public IEnumerable<Measurement> JoinMeasurements(IEnumerable<Measurement> measurements, ElementMeasureBase wholeSystem) =>
            _strategies.Aggregate(measurements, (joined, strategy) => strategy.JoinMeasurements(joined, wholeSystem));
    }
}
