/*
 * Creates the outer sheathing layout tab, sharing the SheathingLayoutTab tag with the inner one
 * but using the outer sheathing caption key and the Sheathing_LayoutTree_Tab2 image, then loads
 * its default images.
 */
#region Usings 


#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout
{
    /// <summary>
    /// The tab provider for sheathing tab in walls tree view.
    /// </summary>
    public class SheatingLayoutOuterTabProvider : MouseMoveChangeImageTabBase
    {
        #region .ctor

        public SheatingLayoutOuterTabProvider()
        {
            TAG = "SheathingLayoutTab";
            // The second argument is empty, as in the other layout and mark tabs.
            DisplayName = Classes.Utils.FramingLocalizationUtils.GetString("globalCaptionOuterSheating", "");
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
            BaseImageName = "Sheathing_LayoutTree_Tab2";

            SetDefaultImages();
        }

        #endregion

        public void RefreshTabImages(SheathingConfigurationVM settings)
        {

        }
    }
}
