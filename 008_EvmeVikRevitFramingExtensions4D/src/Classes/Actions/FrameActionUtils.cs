using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Actions
{
    public static class FrameActionUtils
    {
        /// <summary>
        /// Tells the user that the host's structure no longer holds the layer its frame was built
        /// on, so the frame must be built again before it can be edited.
        /// </summary>
        public static void FrameHostStructureChanged(FramingHost frameHost)
        {
            TaskDialog.Show(FramingLocalizationUtils.GetString("globalCaptionFraming", "Framing"),
                string.Format(FramingLocalizationUtils.GetString("msgFrameHostStructureChanged",
                    "The structure of host {0} changed since it was framed. Frame it again before editing the frame."),
                    frameHost.DirectFrameHost.Id.IntegerValue));
        }
    }
}
