using System;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    /// <summary>
    /// Measures an element's width: between its side faces, across its location line in the view
    /// (along the view direction the line is most across); an element without a location line
    /// across the view's right direction.
    /// </summary>
    public class WidthMeasurementStrategy : SizeMeasurementStrategy
    {
        public WidthMeasurementStrategy(MeasureSide measureSide) : base(measureSide)
        {
        }

        protected override XYZ Direction(ElementWithFaceMeasure measurable)
        {
            XYZ along = LocationDirection(measurable);
            if (along == null)
                return measurable.RightDirection;
            return Math.Abs(along.DotProduct(measurable.RightDirection)) < Math.Abs(along.DotProduct(measurable.UpDirection))
                ? measurable.RightDirection
                : measurable.UpDirection;
        }
    }
}
