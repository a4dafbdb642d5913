/*
 * Sets up the tree-view tab for the inner-corner, inner-sheathing L connection, with the shared
 * "PartConnectionSettingsTab" tag, the Inner-Corner-Inner-Sheating folder and the
 * "LConnectionTree_Tab2" base name.
 */
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L
{
    public class LInnerCornerInnerTabProvider : MouseMoveChangeImageTabBase
    {

        public LInnerCornerInnerTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionInnerInnerSheating");


            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\L\\Inner-Corner-Inner-Sheating\\";
            BaseImageName = "LConnectionTree_Tab2";

            // Must follow the path and name assignments, since it turns them into the default 2D
            // and 3D image paths at once.
            SetDefaultImages();
        }



        public void RefreshTabImages(SheathingConfigurationVM settings)
        {
            

        }

    }
}
