/*
 * Sets up a CNC marking tab whose tag and caption come from the caller, while its image folder and
 * base image name are fixed; the constructor assigns these and then has the base class load its
 * default images.
 */
#region Usings 

using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig;

#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for CLT panels marking tab in walls tree view.
    /// </summary>
    public class CltPanelsMarkingConfigTabProvider : MouseMoveChangeImageTabBase
    {
        #region .ctor

        /// <summary>
        /// Both strings are stored exactly as given, with no localization lookup.
        /// </summary>
        public CltPanelsMarkingConfigTabProvider(string tagName, string displayName )
        {
            TAG = tagName;
            DisplayName = displayName;
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            BaseImageName = "MembraneNailing_Tab";

            SetDefaultImages();
        }

        #endregion

        public void RefreshTabImages(MarkingConfigVM settings)
        {

        }

    }
}
