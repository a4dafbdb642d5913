/*
 * Orientation of a rebar plane as seen from the view's perspective.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.Rebar.Helpper
{
    public enum RebarPlanePossitionFromViewPerspective
    {
        Horizontal,
        Vertical,
        FrontBack,
        Diagonal
    }
}
