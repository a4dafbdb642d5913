/*
 * Groups measurements whose lines the injected comparer treats as equal, so the base class merges
 * each such set; the comparer alone decides how close counts as the same line.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination
{
    /// <summary>
    /// Joins the measurements whose lines are the same by the comparer.
    /// </summary>
    public class StandardMeasurmentJoinRule : MeasurementGroupJoinRule
    {
        private readonly IEqualityComparer<Line> _lineEquality;

        public StandardMeasurmentJoinRule(IEqualityComparer<Line> lineEquality)
        {
            _lineEquality = lineEquality;
        }

        /// <summary>
        /// GroupBy relies on the comparer's GetHashCode agreeing with Equals, or lines it calls
        /// equal can land in different groups.
        /// </summary>
        protected override IEnumerable<IEnumerable<Measurement>> Group(IList<Measurement> measurements) =>
            measurements.GroupBy(m => m.MeasureLine, _lineEquality);
    }
}
