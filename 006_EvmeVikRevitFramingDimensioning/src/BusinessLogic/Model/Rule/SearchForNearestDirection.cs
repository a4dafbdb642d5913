/*
 * Which side, or both sides, a nearest search covers.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public enum SearchForNearestDirection
    {
        OnNearestSide = 0,

        OnBothSides = 1,

        OnLeftSide = 2,

        OnRightSide = 3
    }
}
