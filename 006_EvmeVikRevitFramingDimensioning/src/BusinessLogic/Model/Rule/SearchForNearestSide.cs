/*
 * Whether a nearest search uses the center or the nearest side.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public enum SearchForNearestSide
    {
        Center = 0,

        NearestSide = 1
    }
}
