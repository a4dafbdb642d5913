using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination
{
    /// <summary>
    /// Joins the measurements that stand on one line (dimensions placed by their elements join
    /// only with those beside them on the same side).
    /// </summary>
    public class MeasurementJoinBySide : MeasurementGroupJoinRule
    {
        protected override IEnumerable<IEnumerable<Measurement>> Group(IList<Measurement> measurements) =>
            measurements.GroupBy(m => m.MeasureLine.Direction, new ParallelVectorEqualityComparer())
                .SelectMany(d => d.GroupBy(m => Math.Round(Offset(m, d.First()), 6)));

        /// <summary>
        /// How far the measurement's line stands from the first one's, across it.
        /// </summary>
        private static double Offset(Measurement measurement, Measurement first)
        {
            var across = measurement.MeasureLine.GetEndPoint(0) - first.MeasureLine.GetEndPoint(0);
            return (across - first.MeasureLine.Direction * across.DotProduct(first.MeasureLine.Direction)).GetLength();
        }
    }
}
