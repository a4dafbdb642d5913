/*
 * Base for join rules: subclasses decide how measurements are grouped, and this class merges each
 * group into one measurement. The merged line lies along the first member's line and spans the
 * projections of every member's end points. The references of all members are appended in order.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination
{
    /// <summary>
    /// Joins the measurements of each group into one: all their references on a line along the
    /// first one's, spanning them all.
    /// </summary>
    public abstract class MeasurementGroupJoinRule : IMeasurementJoinStrategy
    {
        /// <summary>
        /// ToList joins every group right away rather than on each enumeration of the result.
        /// </summary>
        public IEnumerable<Measurement> JoinMeasurements(IEnumerable<Measurement> measurements, ElementMeasureBase wholeSystem) =>
            Group(measurements.ToList()).Select(g => Join(g.ToList())).ToList();

        protected abstract IEnumerable<IEnumerable<Measurement>> Group(IList<Measurement> measurements);

        private static Measurement Join(IList<Measurement> measurements)
        {
            // Groups from GroupBy are never empty, so index 0 exists; a one-member group is
            // returned as the same object.
            Measurement first = measurements[0];
            if (measurements.Count == 1)
                return first;
            XYZ direction = first.MeasureLine.Direction;
            XYZ start = first.MeasureLine.GetEndPoint(0);
            // Positions are measured along the first line from its start. For example, a first
            // line from 0 to 4 and a second from 3 to 9 along it give positions 0, 4, 3 and 9, so
            // the joined line runs from 0 to 9.
            List<double> positions = measurements
                .SelectMany(m => new[] { m.MeasureLine.GetEndPoint(0), m.MeasureLine.GetEndPoint(1) })
                .Select(p => (p - start).DotProduct(direction)).ToList();
            var joined = new Measurement
            {
                Direction = first.Direction,
                MeasureLine = Line.CreateBound(start + direction * positions.Min(), start + direction * positions.Max()),
                MeasurementCategoryType = first.MeasurementCategoryType,
                Tag = first.Tag,
            };
            // References are appended without removing duplicates; direction, category type and
            // tag come from the first measurement only.
            foreach (Reference reference in measurements.SelectMany(m => m.References.Cast<Reference>()))
                joined.References.Append(reference);
            return joined;
        }
    }
}
