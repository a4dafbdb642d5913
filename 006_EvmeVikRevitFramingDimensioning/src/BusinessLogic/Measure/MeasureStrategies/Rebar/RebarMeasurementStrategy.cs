/*
 * Dimensions each bar between the two ends of its location curve. Both ends use a reference to the
 * bar element itself, projected onto the measure direction.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.Rebar
{
    /// <summary>
    /// Measures bars at their centre lines.
    /// </summary>
    public class RebarMeasurementStrategy : ReferencesMeasurementStrategy
    {
        public RebarMeasurementStrategy(XYZ linesDirection, XYZ measureDirection, View view, bool flipDimension, bool isSectionMeasurement)
            : base(linesDirection, measureDirection, view, flipDimension, isSectionMeasurement)
        {
        }

        /// <summary>
        /// A bar lying across the measure direction gives only one reference, and the base skips
        /// it.
        /// </summary>
        protected override IEnumerable<Tuple<double, Reference>> References(ElementWithFaceMeasure measurable) =>
            Location(measurable);
    }
}
