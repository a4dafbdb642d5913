/*
 * Creates an element identification tab for the CNC export settings, using the same caption key
 * and CNC_Mark_Tab image as ElementIdNameConfigTab, then loads its default images.
 */
#region Usings 

using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;


#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for element Id and element naming tab in walls tree view.
    /// </summary>
    public class ElementNamingConfigTab : MouseMoveChangeImageTabBase
    {
        #region .ctor

        public ElementNamingConfigTab()
        {
            // This tag string is the same one ElementIdNameConfigTab assigns, so both tabs carry
            // equal TAG values.
            TAG = "ElementIdNameConfigTab";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionElementIdentification", "Element Identification");
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            BaseImageName = "CNC_Mark_Tab";

            SetDefaultImages();
        }

        #endregion

        public void RefreshTabImages(AdvancedConfigVM settings)
        {

        }
    }
}
