using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums
{
    /// <summary>
    /// Where a smart tag is preferably placed across the tagged element; PositionByHost follows the
    /// host (offered only for the groups that have one).
    /// </summary>
    public enum TagginRulePositionHorizontal
    {
        [LocalizationKey("enumTagginRulePositionHorizontalLeft", "Left")]
        Left,
        [LocalizationKey("enumTagginRulePositionHorizontalCenter", "Center")]
        Center,
        [LocalizationKey("enumTagginRulePositionHorizontalRight", "Right")]
        Right,
        [LocalizationKey("enumTagginRulePositionHorizontalPositionByHost", "By Host")]
        PositionByHost,
    }
}
