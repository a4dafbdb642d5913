/*
 * Sets up the tree-view tab for the outer-corner, outer-sheathing L connection, with the shared
 * "PartConnectionSettingsTab" tag, the Outer-Corner-Outer-Sheating folder and the
 * "LConnectionTree_Tab3" base name.
 */
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L
{
    public class LOuterCornerOuterTabProvider : MouseMoveChangeImageTabBase
    {

        public LOuterCornerOuterTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionOuterOutterSheating");

            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\L\\Outer-Corner-Outer-Sheating\\";
            BaseImageName = "LConnectionTree_Tab3";

            // Must follow the path and name assignments, since it turns them into the default 2D
            // and 3D image paths at once.
            SetDefaultImages();
        }

     

        public void RefreshTabImages(SheathingConfigurationVM settings)
        {
         

        }

    }
}
