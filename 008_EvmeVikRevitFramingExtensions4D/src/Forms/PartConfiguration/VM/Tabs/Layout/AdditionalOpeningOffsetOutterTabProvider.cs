/*
 * Sets up the outer-sheathing tab of the additional opening offset settings. It uses the
 * SheathingLayout image folder with the base name "Sheathing_LayoutTree_Tab2", which the outer
 * division profile and special layout tabs also use.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout
{
    public class AdditionalOpeningOffsetOutterTabProvider : MouseMoveChangeImageTabBase
    {

        public AdditionalOpeningOffsetOutterTabProvider()
        {
            TAG = "AdditionalOpeningOffsetTab";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionOuterSheating", "");


            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
            BaseImageName = "Sheathing_LayoutTree_Tab2";

            // Must follow the path and name assignments, because it builds
            // "Sheathing_LayoutTree_Tab2_2D.png" and "_3D.png" from them.
            SetDefaultImages();
        }




        public void RefreshTabImages(SheathingConfigurationVM settings)
        {


        }

    }
}
