using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums
{
    /// <summary>
    /// Where a smart tag is preferably placed along the tagged element; PositionByHost follows the
    /// host (offered only for the groups that have one).
    /// </summary>
    public enum TagginRulePositionVertical
    {
        [LocalizationKey("enumTagginRulePositionVerticalTop", "Top")]
        Top,
        [LocalizationKey("enumTagginRulePositionVerticalMiddle", "Middle")]
        Middle,
        [LocalizationKey("enumTagginRulePositionVerticalBottom", "Bottom")]
        Bottom,
        [LocalizationKey("enumTagginRulePositionVerticalPositionByHost", "By Host")]
        PositionByHost,
    }
}
