/*
 * Sets up the tree-view tab for the free end-end connection of sheathing under the shared
 * "PartConnectionSettingsTab" tag, with the Free-End-End-Outer-Inner image folder and the
 * "EndConnectionTree_Tab4" base name.
 */
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F
{
    public class FreeEndEndTabProvider : MouseMoveChangeImageTabBase
    {

        public FreeEndEndTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionFreeEndEndConnectionSheathing");

            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\EndConnection\\Free-End-End-Outer-Inner\\";
            BaseImageName = "EndConnectionTree_Tab4";

            // Needs BaseImagePath and BaseImageName already set; the default images become
            // "EndConnectionTree_Tab4_2D.png" and "_3D.png" in the resolved folder.
            SetDefaultImages();
        }

       




        public void RefreshTabImages(SheathingConfigurationVM settings)
        {


        }

    }
}
