/*
 * Turns groups of measured elements, or loose faces, into dimension lines in a view's frame. On
 * the element path, elements are grouped by type when a comparer is given. The supplied strategy
 * runs on each group, and the results are then optionally joined over the whole system. The face
 * paths build a face system along the view's right and up directions. They make either one chain
 * per direction or one dimension per neighbouring pair, all placed through the view origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure
{
    /// <summary>
    /// Measures in the frame of a view: its origin, right and up directions.
    /// </summary>
    public class Measurer : IMeasurer
    {
        /// <summary>
        /// Reads the view's right, up and origin once; later measurements use these values.
        /// </summary>
        public Measurer(View view)
        {
            RightDirection = view.RightDirection;
            UpDirection = view.UpDirection;
            Origin = view.Origin;
        }

        public XYZ RightDirection { get; }

        public XYZ UpDirection { get; }

        public XYZ Origin { get; }

        /// <summary>
        /// Elements of one type (by the comparer) are measured together, then all measurements are
        /// joined over the whole system.
        /// </summary>
        public IEnumerable<Measurement> Measure(IEnumerable<ElementWithFaceMeasure> measureElements, ElementMeasureBase wholeSystem,
            IMeasurementStrategy measruementStrategy, IMeasurementJoinStrategy measurementJoinStrategy,
            IEqualityComparer<Element> elementTypeEqualityComparer)
        {
            // Without a comparer, all elements form a single group. With one, each IGrouping
            // already is a sequence of elements, so the cast only changes the static type.
            IEnumerable<IEnumerable<ElementWithFaceMeasure>> groups = elementTypeEqualityComparer == null
                ? new[] { measureElements }
                : measureElements.GroupBy(m => m.Element.Instance, elementTypeEqualityComparer).Cast<IEnumerable<ElementWithFaceMeasure>>();
            // The strategy runs once per group, so it sees only elements the comparer deems alike.
            List<Measurement> measurements = groups.SelectMany(g => measruementStrategy.Measure(g.Cast<ElementMeasureBase>().ToList())).ToList();
            // A null join strategy returns the per-group measurements unjoined.
            return measurementJoinStrategy == null ? measurements : measurementJoinStrategy.JoinMeasurements(measurements, wholeSystem);
        }

        public IEnumerable<Measurement> Measure(MeasurementInfo measureInfo) =>
            Measure(measureInfo.Measurables, measureInfo.WholeSystem, measureInfo.MeasurementStrategy,
                measureInfo.MeasurementJoinStrategy, measureInfo.ElementTypeEqualityComparer);

        /// <summary>
        /// One measurement per direction through all the faces' references.
        /// </summary>
        public FacesMeasurement MeasureFacesJoined(IEnumerable<FaceAndTransfom> faces, Element element, ElementMeasureRule rule)
        {
            var system = new FaceSystemMeasure(faces, RightDirection, UpDirection, false);
            return new FacesMeasurement(Chain(system.GetReferences(RightDirection), RightDirection, UpDirection),
                Chain(system.GetReferences(UpDirection), UpDirection, RightDirection));
        }

        /// <summary>
        /// One measurement per direction between each two neighbouring faces.
        /// </summary>
        public FacesMeasurement MeasureFaces(IEnumerable<FaceAndTransfom> facesToMeasure)
        {
            var system = new FaceSystemMeasure(facesToMeasure, RightDirection, UpDirection, false);
            return new FacesMeasurement(Pairs(system.GetReferences(RightDirection), RightDirection, UpDirection),
                Pairs(system.GetReferences(UpDirection), UpDirection, RightDirection));
        }

        /// <summary>
        /// Zips each reference with its successor, so n references give n - 1 dimensions. For
        /// positions 0, 2 and 5 that is 0 to 2 and 2 to 5. Zero or one reference gives an empty
        /// list.
        /// </summary>
        private IList<Measurement> Pairs(IList<Tuple<double, Reference>> references, XYZ along, XYZ across) =>
            references.Zip(references.Skip(1), (a, b) => Create(new[] { a, b }, along, across)).ToList();

        /// <summary>
        /// Fewer than two references give an empty list rather than a zero-length line.
        /// </summary>
        private IList<Measurement> Chain(IList<Tuple<double, Reference>> references, XYZ along, XYZ across) =>
            references.Count < 2 ? new List<Measurement>() : new List<Measurement> { Create(references, along, across) };

        /// <summary>
        /// The line runs along the direction through the view's origin, from the first reference to
        /// the last.
        /// </summary>
        private Measurement Create(IList<Tuple<double, Reference>> references, XYZ along, XYZ across)
        {
            // Keeps only the view origin's component across the line. Example: along (1,0,0),
            // across (0,1,0) and origin (3,4,5) give start (0,4,0); references at 1 and 6 then
            // make a line from (1,4,0) to (6,4,0).
            XYZ start = across * Origin.DotProduct(across);
            var measurement = new Measurement
            {
                Direction = along,
                MeasureLine = Line.CreateBound(start + along * references.First().Item1, start + along * references.Last().Item1),
            };
            // Appends every reference in the order given, which from FaceSystemMeasure is
            // ascending position.
            foreach (Tuple<double, Reference> reference in references)
                measurement.References.Append(reference.Item2);
            return measurement;
        }
    }
}
