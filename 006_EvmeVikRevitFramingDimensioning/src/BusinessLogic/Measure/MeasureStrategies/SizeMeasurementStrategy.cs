/*
 * Base for strategies where the subclass picks one direction per element. The element's faces
 * across that direction are read, and a single dimension joins the first and last of them. An
 * element gives no measurement if it is not an ElementWithFaceMeasure, gets no direction, or has
 * fewer than two faces.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    /// <summary>
    /// Measures each element between its outermost faces across a direction of its own (along its
    /// location line, or across it), on the line through the element's centre.
    /// </summary>
    public abstract class SizeMeasurementStrategy : IMeasurementStrategy
    {
        protected SizeMeasurementStrategy(MeasureSide measureSide)
        {
            MeasureSide = measureSide;
        }

        protected MeasureSide MeasureSide { get; }

        public IList<Measurement> Measure(IEnumerable<ElementMeasureBase> measurables)
        {
            var measurements = new List<Measurement>();
            foreach (ElementWithFaceMeasure measurable in measurables.OfType<ElementWithFaceMeasure>())
            {
                XYZ direction = Direction(measurable);
                var faces = direction == null ? null : measurable.FacesMeasure.GetReferences(direction);
                if (faces == null || faces.Count < 2)
                    continue;
                BoundingBoxXYZ box = measurable.Element.Instance.get_BoundingBox(null);
                XYZ centre = measurable.Element.TransformPointFromLinkedIfNeeded((box.Min + box.Max) / 2);
                // Removes the centre's component along the direction, so the line passes through
                // the centre's cross position. Example: direction (1,0,0) and centre (5,2,0) give
                // origin (0,2,0); faces at 3 and 7 then give a line from (3,2,0) to (7,2,0).
                XYZ origin = centre - direction * centre.DotProduct(direction);
                var measurement = new Measurement
                {
                    Direction = direction,
                    MeasureLine = Line.CreateBound(origin + direction * faces.First().Item1, origin + direction * faces.Last().Item1),
                };
                // Only the two outer faces are referenced, and this relies on the list being
                // ordered by position. Inner faces are not dimensioned.
                measurement.References.Append(faces.First().Item2);
                measurement.References.Append(faces.Last().Item2);
                measurements.Add(measurement);
            }
            return measurements;
        }

        /// <summary>
        /// The direction of the element's location line, or null when it has none.
        /// </summary>
        protected static XYZ LocationDirection(ElementWithFaceMeasure measurable) =>
            measurable.Element.Instance.Location is LocationCurve location && location.Curve is Line line
                ? measurable.Element.TransformVectorFromLinkedIfNeeded(line.Direction).Normalize()
                : null;

        /// <summary>
        /// Subclasses return the measuring direction for the element, or null to skip it.
        /// </summary>
        protected abstract XYZ Direction(ElementWithFaceMeasure measurable);
    }
}
