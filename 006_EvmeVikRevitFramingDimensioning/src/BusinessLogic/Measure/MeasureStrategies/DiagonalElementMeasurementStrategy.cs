/*
 * Creates one measurement for each diagonal element that passes a shared filter. The element's
 * straight location line gives the direction, and its faces along that direction give the two end
 * references. The measurement line runs between those positions on a line through the location
 * line. Elements not measured by faces, without a straight location line, or with fewer than two
 * face references are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    /// <summary>
    /// Measures diagonal elements along their location line, between their outermost faces across
    /// it. The filter, set by the host tool, decides which diagonal elements are measured.
    /// </summary>
    public class DiagonalElementMeasurementStrategy : IMeasurementStrategy
    {
        /// <summary>
        /// Static and settable, so one filter is shared by every instance; the default accepts all
        /// elements.
        /// </summary>
        public static Func<Element, bool> AllowDiagonalElementsFilter { get; set; } = e => true;

        public IList<Measurement> Measure(IEnumerable<ElementMeasureBase> measurables)
        {
            var measurements = new List<Measurement>();
            foreach (ElementWithFaceMeasure measure in measurables.OfType<ElementWithFaceMeasure>())
            {
                if (!AllowDiagonalElementsFilter(measure.Element.Instance) ||
                    !(measure.Element.Instance.Location is LocationCurve location) || !(location.Curve is Line line))
                    continue;
                // Start point and direction go through the element's transform helpers; the
                // direction is then normalized so dot products give lengths.
                XYZ start = measure.Element.TransformPointFromLinkedIfNeeded(line.GetEndPoint(0));
                XYZ direction = measure.Element.TransformVectorFromLinkedIfNeeded(line.Direction).Normalize();
                // The first and last entries are taken as the two ends of the measurement.
                List<Tuple<double, Reference>> references = measure.FacesMeasure.GetReferences(direction);
                if (references.Count < 2)
                    continue;
                // Removes the start's component along the direction, so origin + direction * t
                // lies on the line at position t. For example, direction X and start (3,2,0) give
                // origin (0,2,0).
                XYZ origin = start - direction * start.DotProduct(direction);
                var measurement = new Measurement
                {
                    Direction = direction,
                    MeasureLine = Line.CreateBound(origin + direction * references.First().Item1, origin + direction * references.Last().Item1),
                };
                measurement.References.Append(references.First().Item2);
                measurement.References.Append(references.Last().Item2);
                measurements.Add(measurement);
            }
            return measurements;
        }
    }
}
