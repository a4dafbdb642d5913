/*
 * Sets up the inner-sheathing tab of the division profile settings under the "DivisionProfileTab"
 * tag, with the SheathingLayout folder and base name "Sheathing_LayoutTree_Tab1" shared with the
 * inner opening offset tab.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout
{
    public class DivisionProfileInnerTabProvider : MouseMoveChangeImageTabBase
    {

        public DivisionProfileInnerTabProvider()
        {
            TAG = "DivisionProfileTab";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionInnerSheating", "");

            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
            BaseImageName = "Sheathing_LayoutTree_Tab1";

            // Must follow the path and name assignments, since it derives the default 2D and 3D
            // image paths from them.
            SetDefaultImages();
        }



        public void RefreshTabImages(SheathingConfigurationVM settings)
        {
            

        }

    }
}
