/*
 * Distinguishes plain rebar from rebar belonging to path or area systems.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.Rebar.Helpper
{
    public enum RebarSystemType
    {
        Rebar,

        RebarInSystemPath,

        RebarInSystemArea
    }
}
