/*
 * Contract for merging two measurements into one combined measurement.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination
{
    public interface IMeasureJoinRule
    {
        Measurement Join(Measurement measurement1, Measurement measurement2);
    }
}
