/*
 * Sets up the outer-sheathing tab of the division profile settings under the "DivisionProfileTab"
 * tag, with the SheathingLayout folder and base name "Sheathing_LayoutTree_Tab2" shared with the
 * outer opening offset tab.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout
{
    public class DivisionProfileOuterTabProvider : MouseMoveChangeImageTabBase
    {

        public DivisionProfileOuterTabProvider()
        {
            TAG = "DivisionProfileTab";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionOuterSheating", "");



            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
            BaseImageName = "Sheathing_LayoutTree_Tab2";

            // Must follow the path and name assignments, since it derives the default 2D and 3D
            // image paths from them.
            SetDefaultImages();
        }




        public void RefreshTabImages(SheathingConfigurationVM settings)
        {
            

        }

    }
}
