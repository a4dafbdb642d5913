using Ac.Mui;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.TConnectionGroup
{
    /// <summary>
    /// The connection settings of a corner (or a T junction) for the first and the second layer
    /// that meet there; the hover image keys "1" and "2" pick the matching picture.
    /// </summary>
    public class CornerConnectionSettings : UiGroupCaption
    {
        public PartConnectionSettings LConnectionFirstLayerSettings { get; set; } = new PartConnectionSettings();

        public PartConnectionSettings LConnectionSecondLayerSettings { get; set; } = new PartConnectionSettings();

        public void InitDisplayAttributes(bool isPart)
        {
            LConnectionFirstLayerSettings.DisplayName = Localization.GetString(isPart ? "globalCaptionPart" : "globalCaptionFirstLayer");
            LConnectionSecondLayerSettings.DisplayName = Localization.GetString("globalCaptionSecondLayer");
            LConnectionFirstLayerSettings.DisplayImage = "1";
            LConnectionSecondLayerSettings.DisplayImage = "2";
        }
    }
}
