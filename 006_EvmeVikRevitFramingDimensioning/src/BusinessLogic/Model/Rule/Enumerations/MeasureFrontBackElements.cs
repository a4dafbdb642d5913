/*
 * Whether to measure all elements or only the front or back ones, with Description text for
 * display.
 */
using System.ComponentModel;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations
{
    public enum MeasureFrontBackElements
    {
        [Description("All")]
        All = 0,

        [Description("Front")]
        OnlyFront = 1,

        [Description("Back")]
        OnlyBack = 2
    }
}
