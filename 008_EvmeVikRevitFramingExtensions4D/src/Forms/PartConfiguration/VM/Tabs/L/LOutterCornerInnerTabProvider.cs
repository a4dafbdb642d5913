/*
 * Sets up the tree-view tab for the outer-corner, inner-sheathing L connection, with the shared
 * "PartConnectionSettingsTab" tag, the Outer-Corner-Inner-Sheating folder and the
 * "LConnectionTree_Tab1" base name.
 */
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L
{
    public class LOutterCornerInnerTabProvider : MouseMoveChangeImageTabBase
    {

        public LOutterCornerInnerTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionOuterInnerSheating");

            
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\L\\Outer-Corner-Inner-Sheating\\";
            BaseImageName = "LConnectionTree_Tab1";

            // Must follow the path and name assignments, since it turns them into the default 2D
            // and 3D image paths at once.
            SetDefaultImages();
        }

     

        public void RefreshTabImages(SheathingConfigurationVM settings)
        {
          

        }

    }
}
