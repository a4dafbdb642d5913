/*
 * Sets up the tree-view tab for the start-end connection of inner sheathing, using the shared
 * "PartConnectionSettingsTab" tag, the Start-End-Connection-Inner image folder and the
 * "EndConnectionTree_Tab1" base name.
 */
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F
{
    public class FreeStartEndInner : MouseMoveChangeImageTabBase
    {

        public FreeStartEndInner()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionStartEndConnectionInnerSheathing");

            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\EndConnection\\Start-End-Connection-Inner\\";
            BaseImageName = "EndConnectionTree_Tab1";

            // Must follow the path and name assignments; it builds the default "_2D.png" and
            // "_3D.png" image paths from them immediately.
            SetDefaultImages();
        }
        


        public void RefreshTabImages(SheathingConfigurationVM settings)
        {


        }

    }
}
