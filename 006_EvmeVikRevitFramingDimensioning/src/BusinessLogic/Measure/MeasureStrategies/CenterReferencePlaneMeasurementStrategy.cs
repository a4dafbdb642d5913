/*
 * A strategy that dimensions at the family instance's centre references: left-right, front-back
 * and elevation, with every constructor argument forwarded to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    /// <summary>
    /// Measures at the family's centre reference planes.
    /// </summary>
    public class CenterReferencePlaneMeasurementStrategy : ReferencesMeasurementStrategy
    {
        public CenterReferencePlaneMeasurementStrategy(XYZ linesDirection, XYZ measureDirection, View view, bool flipDimension, bool isSectionMeasurement)
            : base(linesDirection, measureDirection, view, flipDimension, isSectionMeasurement)
        {
        }

        /// <summary>
        /// All three centre reference types are requested together, in this order, in one call.
        /// </summary>
        protected override IEnumerable<Tuple<double, Reference>> References(ElementWithFaceMeasure measurable) =>
            FamilyReferences(measurable, FamilyInstanceReferenceType.CenterLeftRight,
                FamilyInstanceReferenceType.CenterFrontBack, FamilyInstanceReferenceType.CenterElevation);
    }
}
