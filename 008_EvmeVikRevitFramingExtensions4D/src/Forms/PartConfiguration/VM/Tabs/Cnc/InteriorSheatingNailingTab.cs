/*
 * Builds the interior sheathing nailing tab: the caller passes a resource key and a second string
 * for both the tab caption and the group box caption, which are resolved through
 * FramingLocalizationUtils, while the tag and the CNC_Nailing_Tab1 image are fixed.
 */
#region Usings 

using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
 
#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for interior sheathing tab in FL configure walls tree view.
    /// </summary>
    public class InteriorSheatingNailingTab : MouseMoveChangeImageTabBase
    {
        #region .ctor

        /// <summary>
        /// Each key and default pair goes to its own GetString call, so the tab caption and the
        /// group box text can differ.
        /// </summary>
        public InteriorSheatingNailingTab(string displayNameMlCode, string displayNameDefault,
            string groupBoxNameMlCode, string groupBoxNameDefault)
        {
            TAG = "InteriorSheatingNailingTab";
            DisplayName = FramingLocalizationUtils.GetString(displayNameMlCode, displayNameDefault);
            GroupBoxDisplayName = FramingLocalizationUtils.GetString(groupBoxNameMlCode, groupBoxNameDefault);
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            BaseImageName = "CNC_Nailing_Tab1";

            SetDefaultImages();
        }
        #endregion

        public void RefreshTabImages(AdvancedConfigVM settings)
        {
        }
    }
}
