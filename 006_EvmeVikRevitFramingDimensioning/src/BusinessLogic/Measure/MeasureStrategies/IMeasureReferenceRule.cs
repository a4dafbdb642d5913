/*
 * Contract that chooses which Revit Reference of a measured element a dimension uses, given the
 * measuring and ordering directions.
 */
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    public interface IMeasureReferenceRule
    {
        Reference GetReference(ElementMeasure measurable, XYZ measureDirection, XYZ measureOrderDirection);
    }
}
