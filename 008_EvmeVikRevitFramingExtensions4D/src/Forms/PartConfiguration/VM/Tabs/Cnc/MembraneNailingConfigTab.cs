/*
 * Creates the membrane nailing tab with a fixed tag, a localized caption with its English text as
 * second argument, and the MembraneNailing_Tab image from the CNC tab folder, then loads its
 * default images.
 */
#region Usings 

using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;


#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for membrane nailing tab in walls tree view.
    /// </summary>
    public class MembraneNailingConfigTab : MouseMoveChangeImageTabBase
    {
        #region .ctor

        public MembraneNailingConfigTab()
        {
            TAG = "MembraneNailingConfigTab";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionMembraneNailing", "Membrane Nailing");

            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            // CltPanelsMarkingConfigTabProvider uses this same base image name.
            BaseImageName = "MembraneNailing_Tab";

            SetDefaultImages();
        }

        #endregion

        public void RefreshTabImages(AdvancedConfigVM settings)
        {

        }

    }
}
