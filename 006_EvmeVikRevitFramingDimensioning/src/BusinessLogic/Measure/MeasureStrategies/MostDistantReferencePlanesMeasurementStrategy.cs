/*
 * A strategy that asks the family instance for its left, right, front, back, bottom and top
 * references. It keeps only the two at the lowest and highest positions, so the measurement spans
 * from one outer reference to the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    /// <summary>
    /// Measures between the outermost of the family's side reference planes.
    /// </summary>
    public class MostDistantReferencePlanesMeasurementStrategy : ReferencesMeasurementStrategy
    {
        public MostDistantReferencePlanesMeasurementStrategy(XYZ linesDirection, XYZ measureDirection, View view, bool flipDimension, bool isSectionMeasurement)
            : base(linesDirection, measureDirection, view, flipDimension, isSectionMeasurement)
        {
        }

        /// <summary>
        /// ToList reads the references once, so the count and both orderings use the same list.
        /// </summary>
        protected override IEnumerable<Tuple<double, Reference>> References(ElementWithFaceMeasure measurable) =>
            Outermost(FamilyReferences(measurable, FamilyInstanceReferenceType.Left, FamilyInstanceReferenceType.Right,
                FamilyInstanceReferenceType.Front, FamilyInstanceReferenceType.Back, FamilyInstanceReferenceType.Bottom, FamilyInstanceReferenceType.Top).ToList());

        /// <summary>
        /// Zero or one reference is returned as it is. Positions 2, -1 and 5 give the references at
        /// -1 and 5; the list is sorted once for each end.
        /// </summary>
        private static IEnumerable<Tuple<double, Reference>> Outermost(List<Tuple<double, Reference>> references) =>
            references.Count < 2 ? references : new[] { references.OrderBy(r => r.Item1).First(), references.OrderBy(r => r.Item1).Last() };
    }
}
