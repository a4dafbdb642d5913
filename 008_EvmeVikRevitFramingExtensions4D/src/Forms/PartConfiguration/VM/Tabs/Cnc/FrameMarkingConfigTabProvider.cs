/*
 * Sets up the frame marking tab from a caller-supplied tag and caption, points it at the
 * CNC_Mark_Tab image in the CNC tab folder, and then loads its default images.
 */
#region Usings 

using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig;

#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for frame marking tab in walls tree view.
    /// </summary>
    public class FrameMarkingConfigTabProvider : MouseMoveChangeImageTabBase
    {
        #region .ctor

        /// <summary>
        /// The caller decides both tag and caption; nothing here localizes or checks them.
        /// </summary>
        public FrameMarkingConfigTabProvider(string tagName, string displayName )
        {
            TAG = tagName;
                DisplayName = displayName;
            BaseImagePath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
            BaseImageName = "CNC_Mark_Tab";

            SetDefaultImages();
        } 

        #endregion

        public void RefreshTabImages(MarkingConfigVM settings) 
        { 
         
        }
    }
}
