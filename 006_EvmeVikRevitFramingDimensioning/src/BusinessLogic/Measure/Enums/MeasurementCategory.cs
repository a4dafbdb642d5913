/*
 * Kinds of measurement, each with an explicit numeric value from 0 to 5.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Enums
{
    public enum MeasurementCategory
    {
        Standard = 0,

        Sloped = 1,

        Opening = 2,

        TotalHorizontal = 3,

        TotalVertical = 4,

        CutMeasurement = 5
    }
}
