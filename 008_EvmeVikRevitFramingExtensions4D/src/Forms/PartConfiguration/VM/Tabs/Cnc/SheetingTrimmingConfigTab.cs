/*
 * Creates the sheathing trimming tab with a fixed tag, a caption looked up from
 * globalCaptionSheetingTrimming with Sheathing Trimming as second argument, and the
 * SheathingTrimming_Tab image from the CNC folder, then loads its default images.
 */
#region Usings 


using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for sheathing trimming tab in walls tree view.
    /// </summary>
    public class SheetingTrimmingConfigTab : MouseMoveChangeImageTabBase
    {
        #region .ctor

        public SheetingTrimmingConfigTab()
        {
            // Unlike CncNailingTab, this tab sets no group box caption.
            TAG = "SheetingTrimmingConfigTab";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionSheetingTrimming", "Sheathing Trimming");

            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            BaseImageName = "SheathingTrimming_Tab";

            SetDefaultImages();
        }

        #endregion

        public void RefreshTabImages(AdvancedConfigVM settings)
        {

        }

    }
}
