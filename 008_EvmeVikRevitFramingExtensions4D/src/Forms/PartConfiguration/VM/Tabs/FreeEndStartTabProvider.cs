/*
 * Sets up the tree-view tab for the free end connection of sheathing. Its caption comes from
 * FramingLocalizationUtils, and its images come from the Free-End-Outer-Inner folder with the base
 * name "EndConnectionTree_Tab3".
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{
    public class FreeEndStartTabProvider : MouseMoveChangeImageTabBase
    {

        public FreeEndStartTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionFreeEndConnectionSheathing", "");

            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\EndConnection\\Free-End-Outer-Inner\\";
            BaseImageName = "EndConnectionTree_Tab3";

            // Runs last because it builds "EndConnectionTree_Tab3_2D.png" and "_3D.png" from the
            // folder and name set above.
            SetDefaultImages();
        }

        public void RefreshTabImages(SheathingConfigurationVM settings)
        {


        }

    }
}
