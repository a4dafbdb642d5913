/*
 * Layout justifications captioned through System.ComponentModel.Description; their names and
 * values match the first five members of LayoutDirection, so StartEnd is 3 in both.
 */
using System.ComponentModel;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public enum Justification
    {
        [Description("Center")]
        Center,
        [Description("End")]
        End,
        [Description("Start")]
        Start,
        [Description("Start End")]
        StartEnd,
        [Description("By Gravity Point")]
        ByGravityPoint,
    }
}
