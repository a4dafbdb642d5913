/*
 * Pairs a measured element with the side it is measured from. The nearest-element search returns
 * these, and a strategy is then picked for each pair.
 */
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;


namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.NearestElement
{
    public class MeasureAndSide
    {
        public ElementWithFaceMeasure Measure { get; set; }
        public MeasureSide SimpleSide { get; set; }

        public MeasureAndSide(ElementWithFaceMeasure measure, MeasureSide simpleSide)
        {
            Measure = measure;
            SimpleSide = simpleSide;
        }
    }
}
