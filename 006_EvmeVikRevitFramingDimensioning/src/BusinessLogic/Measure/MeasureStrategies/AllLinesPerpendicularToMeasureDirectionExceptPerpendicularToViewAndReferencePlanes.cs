/*
 * A measurement strategy that takes its references from the element's faces, through the base
 * class's Faces helper. The line and measure directions, view, flip and section flags are all
 * handed unchanged to ReferencesMeasurementStrategy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    /// <summary>
    /// Measures between all the element's faces across the measure direction (its reference lines).
    /// </summary>
    public class AllLinesPerpendicularToMeasureDirectionExceptPerpendicularToViewAndReferencePlanes : ReferencesMeasurementStrategy
    {
        public AllLinesPerpendicularToMeasureDirectionExceptPerpendicularToViewAndReferencePlanes(XYZ linesDirection, XYZ measureDirection, View view, bool flipDimension, bool isSectionMeasurement)
            : base(linesDirection, measureDirection, view, flipDimension, isSectionMeasurement)
        {
        }

        /// <summary>
        /// Each pair holds a position and a face reference; building dimensions from them is left
        /// to the base class.
        /// </summary>
        protected override IEnumerable<Tuple<double, Reference>> References(ElementWithFaceMeasure measurable) =>
            Faces(measurable);
    }
}
