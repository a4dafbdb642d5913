/*
 * Keeps the corner connection settings used for a T connection and relabels them for display. The
 * inner settings object gets its display attributes first, then its first and second layer
 * settings get T-specific captions and the image keys "T1" and "T2".
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SpliSinglePart;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.H;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Shared;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.TConnectionGroup;
using EvmeVik.Utilities;
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    public class TConnectionSet
    {
        /// <summary>
        /// Created up front so Settings and InitDisplayAttributes work without any prior
        /// assignment; the setter can still replace it, null included.
        /// </summary>
        private CornerConnectionSettings settings = new CornerConnectionSettings();

        public TConnectionSet()
        {

        }

        public CornerConnectionSettings Settings 
        {
            get
            {
                return settings;
            }

            set
            {
                settings = value;
            }
        }


        public void InitDisplayAttributes()
        {
            // Runs before the assignments below, so the T captions and image keys set afterwards
            // are the values that remain, even if this call also sets them.
            Settings.InitDisplayAttributes(false);

            Settings.LConnectionFirstLayerSettings.DisplayName = Localization.GetString("globalCaptionTConnectedWall");
            Settings.LConnectionSecondLayerSettings.DisplayName = Localization.GetString("globalCaptionTConnectedWallSecondLayer");

            // If these layer settings reach the tab mouse-enter command as a caption, key "T1"
            // picks the image "<base name>_2D_T1.png".
            Settings.LConnectionFirstLayerSettings.DisplayImage = "T1";
            Settings.LConnectionSecondLayerSettings.DisplayImage = "T2";

        }

    }
}
