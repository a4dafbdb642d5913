/*
 * Sets up the tree-view tab for the T connection of inner sheathing: a caption, plus the image
 * folder and base name from which the base class builds the default 2D and 3D images.
 */
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{
    public class ConnectionTabProvider : MouseMoveChangeImageTabBase
    {

        public ConnectionTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionTConnectionInnerSheating");


            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\T\\";
            BaseImageName = "TConnectionTree_Tab1";

            // Must come after the path and name assignments, because the image paths are built
            // from them at this moment.
            SetDefaultImages();
        }




        public void RefreshTabImages(SheathingConfigurationVM settings)
        {
           

        }



    }
}
