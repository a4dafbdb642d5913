/*
 * Creates the element identification tab with a fixed tag, a localized caption and the
 * CNC_Mark_Tab image in the CNC tab folder, then loads its default images.
 */
#region Usings 


#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    ///  The tab provider for element Id and element naming tab in walls tree view.
    /// </summary>
    public class ElementIdNameConfigTab : MouseMoveChangeImageTabBase
    {
        #region .ctor

        public ElementIdNameConfigTab()
        {
            TAG = "ElementIdNameConfigTab";
            DisplayName = Classes.Utils.FramingLocalizationUtils.GetString("globalCaptionElementIdentification", "Element Identification");
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            BaseImageName = "CNC_Mark_Tab";

            // Called last, after BaseImagePath and BaseImageName hold this tab's values; moving it
            // earlier would run it before they are set.
            SetDefaultImages();
        }

        #endregion

        public void RefreshTabImages(SheathingConfigurationVM settings)
        {

        }
    }
}
