/*
 * Classifies rebar as horizontal, vertical, diagonal or pointing toward the viewer.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.Rebar.Helpper
{
    public enum DirectionOfRebars
    {
        Horizontal,

        Vertical,

        Diagonal,

        FromViewer
    }
}
