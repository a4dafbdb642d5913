/*
 * Sets up the special layout tab under the "SplitSettingsTab" tag, reusing the SheathingLayout
 * folder and the "Sheathing_LayoutTree_Tab2" base name that the outer opening offset and division
 * profile tabs also use.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Shared
{
    public class SplitSettingsTabProvider : MouseMoveChangeImageTabBase
    {

        public SplitSettingsTabProvider()
        {
            TAG = "SplitSettingsTab";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionSpecialLayout", "Special Layout");
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
            BaseImageName = "Sheathing_LayoutTree_Tab2";

            // Must follow the path and name assignments, since the default 2D and 3D image paths
            // are derived from them here.
            SetDefaultImages();
        }




        public void RefreshTabImages(SheathingConfigurationVM settings)
        {
            

        }

    }
}
