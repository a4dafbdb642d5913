using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.TConnectionGroup;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings
{
    /// <summary>
    /// The connection of the inner and outer sheathing at an L or V corner, at the outer and at the
    /// inner corner.
    /// </summary>
    public class SheathingCornerConnectionSettings
    {
        public CornerConnectionSettings OuterCornerInnerSheatingSettings { get; set; } = new CornerConnectionSettings();

        public CornerConnectionSettings OuterCornerOuterSheatingSettings { get; set; } = new CornerConnectionSettings();

        public CornerConnectionSettings InnerCornerInnerSheatingSettings { get; set; } = new CornerConnectionSettings();

        public CornerConnectionSettings InnerCornerOuterSheatingSettings { get; set; } = new CornerConnectionSettings();

        public void InitDisplayAttributes(bool isPart = false)
        {
            OuterCornerInnerSheatingSettings.InitDisplayAttributes(isPart);
            OuterCornerOuterSheatingSettings.InitDisplayAttributes(isPart);
            InnerCornerInnerSheatingSettings.InitDisplayAttributes(isPart);
            InnerCornerOuterSheatingSettings.InitDisplayAttributes(isPart);
        }
    }
}
