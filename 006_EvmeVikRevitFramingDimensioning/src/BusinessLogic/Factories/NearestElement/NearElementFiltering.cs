/*
 * Picks which of the elements found near a measured element get measured. Each bounding box is
 * reduced to a span along the view's up or right direction. A near element starting at or after
 * the measured one's end lies on the right; any other lies on the left, with the gap between the
 * two spans. Overlapping candidates and unsearched sides are dropped, the closest per side is
 * kept, and results come nearer first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.NearestElement
{
    /// <summary>
    /// Keeps, of the elements found near a measured element, the nearest on each side searched
    /// (left: before it along the measuring direction, right: after it); searching on the
    /// nearest side keeps only the nearer of the two.
    /// </summary>
    public class NearElementFiltering
    {
        private readonly NearestElementMeasurementDetails _settings;
        private readonly XYZ _direction;

        public NearElementFiltering(View view, NearestElementMeasurementDetails settings, bool isVertical)
        {
            _settings = settings;
            _direction = isVertical ? view.UpDirection : view.RightDirection;
        }

        public List<MeasureAndSide> FilterBySettings(List<ElementWithFaceMeasure> nears, ElementWithFaceMeasure element)
        {
            var (min, max) = Span(element);
            // Example: the element spans 10 to 14. A near one at 16 to 18 is on the right with gap
            // 2. One at 3 to 8 is on the left with gap 2. One at 12 to 20 is on the left with gap
            // -10 and is dropped. The small tolerance keeps boxes that only touch.
            var candidates = nears.Select(n => new { Near = n, Span = Span(n) })
                .Select(n => n.Span.min >= max
                    ? new { n.Near, Side = MeasureSide.Right, Gap = n.Span.min - max }
                    : new { n.Near, Side = MeasureSide.Left, Gap = min - n.Span.max })
                .Where(n => n.Gap >= -1e-9 && Searched(n.Side))
                .GroupBy(n => n.Side).Select(g => g.OrderBy(n => n.Gap).First())
                .OrderBy(n => n.Gap).ToList();
            // On equal gaps, the side whose first candidate came first in nears is kept, because
            // the ordering is stable.
            if (_settings.SearchForForNearestSide == SearchForNearestDirection.OnNearestSide)
                candidates = candidates.Take(1).ToList();
            return candidates.Select(n => new MeasureAndSide(n.Near, n.Side)).ToList();
        }

        /// <summary>
        /// Any setting other than left-only or right-only searches both sides.
        /// </summary>
        private bool Searched(MeasureSide side) =>
            _settings.SearchForForNearestSide == SearchForNearestDirection.OnLeftSide ? side == MeasureSide.Left
            : _settings.SearchForForNearestSide != SearchForNearestDirection.OnRightSide || side == MeasureSide.Right;

        private (double min, double max) Span(ElementWithFaceMeasure measure)
        {
            BoundingBoxXYZ box = measure.Element.Instance.get_BoundingBox(null);
            XYZ a = measure.Element.TransformPointFromLinkedIfNeeded(box.Min), b = measure.Element.TransformPointFromLinkedIfNeeded(box.Max);
            // Min and max are taken because the transformed corners can project in either order.
            return (Math.Min(a.DotProduct(_direction), b.DotProduct(_direction)), Math.Max(a.DotProduct(_direction), b.DotProduct(_direction)));
        }
    }
}
