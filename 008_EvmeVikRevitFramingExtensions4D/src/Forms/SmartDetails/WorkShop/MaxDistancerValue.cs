/*
 * Two spacing modes captioned through Description: fixeddistance at 0 and fixedmaximaldistance at
 * 1.
 */
using System.ComponentModel;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public enum MaxDistancerValue
    {
        [Description("Fixed Spacing")]
        fixeddistance,
        [Description("Maximal Spacing")]
        fixedmaximaldistance,
    }
}
