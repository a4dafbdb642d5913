using Ac.Mui;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.TConnectionGroup;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings
{
    /// <summary>
    /// The connection of the sheathing where the wall ends: the inner and outer sheathing at a
    /// start-end connection, and the sheathing at a free start and a free end.
    /// </summary>
    public class SheathingFreeEndConnectionSettings
    {
        public CornerConnectionSettings StartEndConnectionInnerSheatingSettings { get; set; } = new CornerConnectionSettings();

        public CornerConnectionSettings StartEndConnectionOuterSheatingSettings { get; set; } = new CornerConnectionSettings();

        public PartConnectionSettings FreeEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();

        public PartConnectionSettings FreeEndEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();

        public void InitDisplayAttributes()
        {
            StartEndConnectionInnerSheatingSettings.InitDisplayAttributes(false);
            StartEndConnectionOuterSheatingSettings.InitDisplayAttributes(false);
            FreeEndConnectionSheatingSettings.DisplayName = Localization.GetString("globalCaptionFreeEndStart");
            FreeEndEndConnectionSheatingSettings.DisplayName = Localization.GetString("globalCaptionFreeEndEnd");
        }
    }
}
