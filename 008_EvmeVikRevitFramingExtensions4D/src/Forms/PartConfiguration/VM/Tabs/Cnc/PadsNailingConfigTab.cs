/*
 * Creates the pads nailing tab with a fixed tag, a localized Pads caption and the PadsNailing_Tab
 * image in the CNC folder, then loads its default images.
 */
#region Usings 


using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for pads nailing tab in walls tree view.
    /// </summary>
    public class PadsNailingConfigTab : MouseMoveChangeImageTabBase
    {
        #region .ctor

        public PadsNailingConfigTab()
        {
            TAG = "PadsNailingConfigTab";
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionPadsConfigTab", "Pads");
            BaseImageName = "PadsNailing_Tab";

            // Every field, including BaseImageName set just above, is assigned before this final
            // call.
            SetDefaultImages();
        }

        #endregion

        public void RefreshTabImages(AdvancedConfigVM settings)
        {

        }
    }
}
