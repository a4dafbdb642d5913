using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    /// <summary>
    /// Measures each element along the measure direction between references across it (lines
    /// along the lines direction), which the strategy chooses; an element with fewer than two is
    /// not measured. The line runs through the element's centre.
    /// </summary>
    public abstract class ReferencesMeasurementStrategy : IMeasurementStrategy
    {
        protected ReferencesMeasurementStrategy(XYZ linesDirection, XYZ measureDirection, View view, bool flipDimension, bool isSectionMeasurement)
        {
            LinesDirection = linesDirection;
            MeasureDirection = measureDirection;
            View = view;
            FlipDimension = flipDimension;
            IsSectionMeasurement = isSectionMeasurement;
        }

        protected XYZ LinesDirection { get; }

        protected XYZ MeasureDirection { get; }

        protected View View { get; }

        protected bool FlipDimension { get; }

        /// <summary>
        /// Set for section views, where the elements are cut.
        /// </summary>
        protected bool IsSectionMeasurement { get; }

        public IList<Measurement> Measure(IEnumerable<ElementMeasureBase> measurables)
        {
            var measurements = new List<Measurement>();
            foreach (ElementWithFaceMeasure measurable in measurables.OfType<ElementWithFaceMeasure>())
            {
                List<Tuple<double, Reference>> references = References(measurable).OrderBy(r => r.Item1).ToList();
                if (references.Count < 2)
                    continue;
                BoundingBoxXYZ box = measurable.Element.Instance.get_BoundingBox(null);
                XYZ centre = measurable.Element.TransformPointFromLinkedIfNeeded((box.Min + box.Max) / 2);
                XYZ origin = centre - MeasureDirection * centre.DotProduct(MeasureDirection);
                var measurement = new Measurement
                {
                    Direction = MeasureDirection,
                    FlipDimension = FlipDimension,
                    MeasureLine = Line.CreateBound(origin + MeasureDirection * references.First().Item1, origin + MeasureDirection * references.Last().Item1),
                };
                references.ForEach(r => measurement.References.Append(r.Item2));
                measurements.Add(measurement);
            }
            return measurements;
        }

        /// <summary>
        /// The references to measure between, with their place along the measure direction.
        /// </summary>
        protected abstract IEnumerable<Tuple<double, Reference>> References(ElementWithFaceMeasure measurable);

        /// <summary>
        /// The element's faces across the measure direction.
        /// </summary>
        protected List<Tuple<double, Reference>> Faces(ElementWithFaceMeasure measurable) =>
            measurable.FacesMeasure.GetReferences(MeasureDirection);

        /// <summary>
        /// The faces across the measure direction that are the family instance's references of
        /// the given kinds.
        /// </summary>
        protected IEnumerable<Tuple<double, Reference>> FamilyReferences(ElementWithFaceMeasure measurable, params FamilyInstanceReferenceType[] types)
        {
            if (!(measurable.Element.Instance is FamilyInstance instance))
                return Enumerable.Empty<Tuple<double, Reference>>();
            Document document = instance.Document;
            var wanted = new HashSet<string>(types.SelectMany(instance.GetReferences).Select(r => r.ConvertToStableRepresentation(document)));
            return Faces(measurable).Where(f => wanted.Contains(f.Item2.ConvertToStableRepresentation(document)));
        }

        /// <summary>
        /// The element itself at the ends of its location line (a point based element at its point).
        /// </summary>
        protected IEnumerable<Tuple<double, Reference>> Location(ElementWithFaceMeasure measurable)
        {
            Element element = measurable.Element.Instance;
            var points = element.Location is LocationCurve curve
                ? new[] { curve.Curve.GetEndPoint(0), curve.Curve.GetEndPoint(1) }
                : element.Location is LocationPoint point ? new[] { point.Point } : new XYZ[0];
            return points.Select(p => Tuple.Create(measurable.Element.TransformPointFromLinkedIfNeeded(p).DotProduct(MeasureDirection), new Reference(element)))
                .GroupBy(p => Math.Round(p.Item1, 6)).Select(g => g.First());
        }
    }
}
