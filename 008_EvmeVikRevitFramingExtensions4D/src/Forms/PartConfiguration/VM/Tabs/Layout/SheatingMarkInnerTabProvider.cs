/*
 * Creates the inner sheathing mark tab under the SheatingMarkTab tag, reusing the inner layout
 * tab's caption key and its Sheathing_LayoutTree_Tab1 image from the SheathingLayout folder, then
 * loads its default images.
 */
#region Usings 

using System.Text;

#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout
{
    /// <summary>
    /// The tab provider for sheathing tab in walls tree view.
    /// </summary>
    public class SheatingMarkInnerTabProvider : MouseMoveChangeImageTabBase
    {
        #region .ctor

        public SheatingMarkInnerTabProvider()
        {
            // The outer mark tab shares this tag and differs only in caption key and base image
            // name.
            TAG = "SheatingMarkTab";
            DisplayName = Classes.Utils.FramingLocalizationUtils.GetString("globalCaptionInnerSheating", "");
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
            BaseImageName = "Sheathing_LayoutTree_Tab1";

            SetDefaultImages();
        }

        #endregion

        public void RefreshTabImages(SheathingConfigurationVM settings)
        {

        }
    }
}
