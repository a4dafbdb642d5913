/*
 * Choice of which elements to measure, with Description attributes holding the display text for
 * each option.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations
{
    using System.ComponentModel;

    public enum IncludeElementsForMeasure
    {
        [Description("All")]
        All = 0,

        [Description("Intersecting Elements")]
        Intersecting = 1,

        [Description("All except Intersecting Elements")]
        NotIntersecting = 2
    }
}
