/*
 * Dimensions elements across the view's x direction when both Left and Right sides are requested,
 * and places every line on the offset of the given view line. For any other side setting, the
 * whole set goes to the inner strategy unchanged. Each measured element gets one dimension between
 * its first and last faces across that direction.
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
    /// Measures by the sides of the view: on both sides, between the element's outermost faces
    /// across the view's direction, on the view line; any other side by the inner strategy.
    /// </summary>
    public class ViewMeasurmentStrategy : IMeasurementStrategy
    {
        private readonly MeasureSide _measureSide;
        private readonly XYZ _direction;
        private readonly Line _lineByView;
        private readonly IMeasurementStrategy _innerStrategy;

        public ViewMeasurmentStrategy(MeasureSide measureSide, View view, XYZ elementsRightDirection, XYZ elementsUpDirection,
            XYZ xDirectionByView, Line lineByView, IMeasurementStrategy innerStrategy)
        {
            _measureSide = measureSide;
            _direction = xDirectionByView;
            _lineByView = lineByView;
            _innerStrategy = innerStrategy;
        }

        public IList<Measurement> Measure(IEnumerable<ElementMeasureBase> measurables)
        {
            bool left = _measureSide.HasFlag(MeasureSide.Left), right = _measureSide.HasFlag(MeasureSide.Right);
            // Both flags must be set; Left alone, Right alone or neither all delegate.
            if (!left || !right)
                return _innerStrategy.Measure(measurables);
            var measurements = new List<Measurement>();
            foreach (ElementWithFaceMeasure measurable in measurables.OfType<ElementWithFaceMeasure>())
            {
                var faces = measurable.FacesMeasure.GetReferences(_direction);
                // An element with fewer than two faces is skipped.
                if (faces.Count < 2)
                    continue;
                XYZ start = _lineByView.GetEndPoint(0);
                // Strips the view line start's component along the direction. Example: direction
                // (1,0,0) and start (4,6,0) give origin (0,6,0); faces at 2 and 9 then make a line
                // from (2,6,0) to (9,6,0).
                XYZ origin = start - _direction * start.DotProduct(_direction);
                var measurement = new Measurement
                {
                    Direction = _direction,
                    MeasureLine = Line.CreateBound(origin + _direction * faces.First().Item1, origin + _direction * faces.Last().Item1),
                };
                // Only the outermost two faces are referenced.
                measurement.References.Append(faces.First().Item2);
                measurement.References.Append(faces.Last().Item2);
                measurements.Add(measurement);
            }
            return measurements;
        }
    }
}
