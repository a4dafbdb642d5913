/*
 * Builds the sheathing CNC nailing tab with a fixed tag, a localized caption and the CNC tab image
 * folder, then loads its default images.
 */
#region Usings 

using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    ///  The tab provider for cnc nailing tap in sheathing
    /// configuration tree view.
    /// </summary>
    public class CncNailingTab : MouseMoveChangeImageTabBase
    {
        #region .ctor

        public CncNailingTab()
        {
            TAG = "CncNailingTab";
            // The same resource key feeds both DisplayName and GroupBoxDisplayName, each call with
            // an empty second argument.
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionSheathingCncNailing", "");
            GroupBoxDisplayName = FramingLocalizationUtils.GetString("globalCaptionSheathingCncNailing", "");
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            BaseImageName = "CNC_Nailing_Tab1";

            SetDefaultImages();
        }
        #endregion
    }
}
