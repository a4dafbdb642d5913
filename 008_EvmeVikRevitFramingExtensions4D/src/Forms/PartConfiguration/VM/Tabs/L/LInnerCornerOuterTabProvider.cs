/*
 * Sets up the tree-view tab for the inner-corner, outer-sheathing L connection, with the shared
 * "PartConnectionSettingsTab" tag, the Inner-Corner-Outer-Sheating folder and the
 * "LConnectionTree_Tab4" base name.
 */
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L
{
    public class LInnerCornerOuterTabProvider : MouseMoveChangeImageTabBase
    {

        public LInnerCornerOuterTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionInnerOuterSheating");


            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\L\\Inner-Corner-Outer-Sheating\\";
            BaseImageName = "LConnectionTree_Tab4";

            // Must follow the path and name assignments, since it turns them into the default 2D
            // and 3D image paths at once.
            SetDefaultImages();
        }

     

        public void RefreshTabImages(SheathingConfigurationVM settings)
        {
            

        }

    }
}
