/*
 * Marks a measurement as standard or unique, with values 0 and 1.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Enums
{
    public enum MeasurementState
    {
        Standard = 0,

        Unique = 1
    }
}
