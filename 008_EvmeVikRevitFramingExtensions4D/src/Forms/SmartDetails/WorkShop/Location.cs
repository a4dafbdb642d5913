/*
 * Names locations from Top at 0, through single sides and ends, to the combined TopAndBottom,
 * LeftAndRight and StartAndEnd, which is 8. The combined members use keys globalCaptionLeftRight
 * and globalCaptionStartEnd, which differ from the keys ConnectionDirection uses for its Left &
 * Right and Start & End members.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public enum Location
    {
        [Localized("globalCaptionTop", "Top")]
        Top,
        [Localized("globalCaptionBottom", "Bottom")]
        Bottom,
        [Localized("globalCaptionLeft", "Left")]
        Left,
        [Localized("globalCaptionRight", "Right")]
        Right,        
        [Localized("globalCaptionStart", "Start")]
        Start,        
        [Localized("globalCaptionEnd", "End")]
        End,        
        [Localized("globalCaptionTopBottom", "Top & Bottom")]
        TopAndBottom ,
        [Localized("globalCaptionLeftRight", "Left & Right")]
        LeftAndRight ,       
        [Localized("globalCaptionStartEnd", "Start & End")]
        StartAndEnd,
    }
}
