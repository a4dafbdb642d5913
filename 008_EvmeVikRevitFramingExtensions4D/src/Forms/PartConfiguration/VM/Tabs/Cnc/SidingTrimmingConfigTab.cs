/*
 * Creates the siding trimming tab with a fixed tag, a localized Siding Trimming caption and the
 * SidingTrimming_Tab image from the CNC tab folder, then loads its default images.
 */
#region Usings 


using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for siding trimming tab in walls tree view.
    /// </summary>
    public class SidingTrimmingConfigTab : MouseMoveChangeImageTabBase
    {
        #region .ctor

        public SidingTrimmingConfigTab()
        {
            TAG = "SidingTrimmingConfigTab";
                DisplayName = FramingLocalizationUtils.GetString("globalCaptionSidingTrimming", "Siding Trimming");
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            BaseImageName = "SidingTrimming_Tab";

            // Called only after BaseImagePath and BaseImageName are set; moving it up would run it
            // before those values exist.
            SetDefaultImages();
        }

        #endregion

        public void RefreshTabImages(AdvancedConfigVM settings)
        {

        }
    }
}
