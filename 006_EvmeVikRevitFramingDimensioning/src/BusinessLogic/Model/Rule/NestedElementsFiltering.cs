/*
 * Chooses whether shared nested elements are measured separately or as the main element.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public enum NestedElementsFiltering
    {
        SharedNestedElementsAsSeparate = 0,

        SharedNestedElementsAsMainElement = 1,
    }
}
