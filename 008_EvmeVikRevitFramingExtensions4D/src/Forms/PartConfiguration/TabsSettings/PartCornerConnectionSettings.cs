using Ac.Mui;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings
{
    /// <summary>
    /// The connection of a single layer part at an L or V corner, at the outer and at the inner
    /// corner.
    /// </summary>
    public class PartCornerConnectionSettings
    {
        public PartConnectionSettings OuterCorner { get; set; } = new PartConnectionSettings();

        public PartConnectionSettings InnerCorner { get; set; } = new PartConnectionSettings();

        public void InitDisplayAttributes()
        {
            OuterCorner.DisplayName = Localization.GetString("globalCaptionOuterCorner");
            InnerCorner.DisplayName = Localization.GetString("globalCaptionInnerInnerCorner");
        }
    }
}
