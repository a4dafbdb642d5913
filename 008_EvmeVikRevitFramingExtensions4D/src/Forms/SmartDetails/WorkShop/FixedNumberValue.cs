/*
 * Lists where a fixed count applies: whole, end, start, or start and end, with fixednumber at 0;
 * its key labelFixedNumber also labels LayoutRule.fixednumber, which is 2.
 */
using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public enum FixedNumberValue
    {
        [LocalizationKey("labelFixedNumber", "Fixed Number")]
        fixednumber,
        [LocalizationKey("labelEndFixedNumber", "End Fixed Number")]
        endfixednumber,
        [LocalizationKey("labelStartFixedNumber", "Start Fixed Number")]
        startfixednumber,
        [LocalizationKey("labelStartAndEndFixedNumbers", "Start&End Fixed Numbers")]
        endandatartfixednumber
    }
}
