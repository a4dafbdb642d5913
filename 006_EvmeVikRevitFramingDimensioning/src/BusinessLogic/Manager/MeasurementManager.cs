/*
 * Creates the total dimensions for a set of measured elements. It unions their bounding boxes into
 * one box and keeps only the lowest and highest reference in each direction. It then asks the
 * element measurer to dimension between those two references. The total settings given to the
 * constructor decide whether horizontal and vertical totals are drawn, and on which side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager
{
    /// <summary>
    /// The total dimensions of a configuration: across all measured elements, from their
    /// outermost faces, on the sides the total settings name, further out than the elements' own.
    /// </summary>
    public class MeasurementManager
    {
        private readonly TotalMeasureDetails _totals;

        public MeasurementManager(TotalMeasureDetails totals)
        {
            _totals = totals;
        }

        public IList<Dimension> CreateTotals(IList<ElementWithFaceMeasure> measured, ElementMeasurerGeneric measurer)
        {
            var dimensions = new List<Dimension>();
            // With fewer than two elements there is nothing to total, so an empty list is
            // returned.
            if (measured.Count < 2)
                return dimensions;
            var boxes = measured.Select(ElementMeasurerGeneric.Bounds).ToList();
            // Union of all element boxes: for example, boxes spanning X 0 to 2 and X 5 to 8 give
            // one box from X 0 to 8.
            var box = new BoundingBoxXYZ
            {
                Min = new XYZ(boxes.Min(b => b.Min.X), boxes.Min(b => b.Min.Y), boxes.Min(b => b.Min.Z)),
                Max = new XYZ(boxes.Max(b => b.Max.X), boxes.Max(b => b.Max.Y), boxes.Max(b => b.Max.Z)),
            };
            // The horizontal references of all elements are reduced to the two outermost; the side
            // flag passed on is true only when the settings name Top.
            if (_totals.MeasureHorizontalTotal)
                dimensions.AddRange(measurer.Dimension(Outermost(measured.SelectMany(m => m.HorizontalReferences)), box, true,
                    _totals.HorizontalTotalDimensionSide == VerticalDirection.Top, 2));
            // The vertical references are handled the same way, with the flag true only when the
            // settings name Right.
            if (_totals.MeasureVerticalTotal)
                dimensions.AddRange(measurer.Dimension(Outermost(measured.SelectMany(m => m.VerticalReferences)), box, false,
                    _totals.VerticalTotalDimensionSide == HorizontalDirection.Right, 2));
            return dimensions;
        }

        private static IList<Tuple<double, Reference>> Outermost(IEnumerable<Tuple<double, Reference>> references)
        {
            // Sorted by position: positions 3, 0 and 7 give the references at 0 and 7. With zero
            // or one reference, the list is returned as it is.
            List<Tuple<double, Reference>> ordered = references.OrderBy(r => r.Item1).ToList();
            return ordered.Count < 2 ? ordered : new List<Tuple<double, Reference>> { ordered.First(), ordered.Last() };
        }
    }
}
