/*
 * Creates the nailers marking tab, captioned through the globalCaptionNailersMarking key with
 * Position Marking as second argument, using the NailersMarking_Tab image from the CNC tab folder,
 * and loads default images last.
 */
#region Usings 

using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;


#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for nailers marking tab in walls tree view.
    /// </summary>
    public class NailersMarkingConfigTabProvider : MouseMoveChangeImageTabBase
    {
        #region .ctor

        public NailersMarkingConfigTabProvider()
        {
            // The tag drops the Provider suffix that the class name carries.
            TAG = "NailersMarkingConfigTab";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionNailersMarking", "Position Marking");

            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            BaseImageName = "NailersMarking_Tab";

            SetDefaultImages();
        }

        #endregion

        public void RefreshTabImages(AdvancedConfigVM settings)
        {

        }

    }
}
