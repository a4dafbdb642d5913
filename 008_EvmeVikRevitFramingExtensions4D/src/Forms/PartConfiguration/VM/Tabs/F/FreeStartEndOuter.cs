/*
 * Sets up the tree-view tab for the start-end connection of outer sheathing, using the shared
 * "PartConnectionSettingsTab" tag, the Start-End-Connection-Outer image folder and the
 * "EndConnectionTree_Tab2" base name.
 */
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F
{
    public class FreeStartEndOuter : MouseMoveChangeImageTabBase
    {

        public FreeStartEndOuter()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionStartEndConnectionOuterSheathing");

            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\EndConnection\\Start-End-Connection-Outer\\";
            BaseImageName = "EndConnectionTree_Tab2";

            // Must follow the path and name assignments, since the default 2D and 3D image paths
            // are computed from them right here.
            SetDefaultImages();
        }

       



        public void RefreshTabImages(SheathingConfigurationVM settings)
        {
          

        }

     

    }
}
