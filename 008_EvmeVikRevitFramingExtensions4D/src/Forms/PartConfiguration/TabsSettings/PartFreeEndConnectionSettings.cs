using Ac.Mui;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings
{
    /// <summary>
    /// The connection of a single layer part where the wall ends: at a start-end connection, and at
    /// a free start and a free end.
    /// </summary>
    public class PartFreeEndConnectionSettings
    {
        public PartConnectionSettings StartEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();

        public PartConnectionSettings FreeEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();

        public PartConnectionSettings FreeEndEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();

        public void InitDisplayAttributes()
        {
            StartEndConnectionSheatingSettings.DisplayName = Localization.GetString("globalCaptionStartEndConnection");
            FreeEndConnectionSheatingSettings.DisplayName = Localization.GetString("globalCaptionFreeEndStart");
            FreeEndEndConnectionSheatingSettings.DisplayName = Localization.GetString("globalCaptionFreeEndEnd");
        }
    }
}
