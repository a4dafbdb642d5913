/*
 * Creates the rotated plates nailing tab with a fixed tag, a localized Rotated Plates caption and
 * the RotatedPlatesNailing_Tab image from the CNC tab folder, then loads its default images.
 */
#region Usings 


using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for rotated plates nailing tab in walls tree view.
    /// </summary>
    public class RotatedPlatesNailingConfigTab : MouseMoveChangeImageTabBase
    {
        #region .ctor

        public RotatedPlatesNailingConfigTab()
        {
            TAG = "RotatedPlatesNailingConfigTab";
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionRotatedPlatesConfigTab", "Rotated Plates");
            BaseImageName = "RotatedPlatesNailing_Tab";

            // Runs after the path, caption and base name are assigned, making it the last step of
            // construction.
            SetDefaultImages();
        }

        #endregion

        public void RefreshTabImages(AdvancedConfigVM settings)
        {

        }
    }
}
