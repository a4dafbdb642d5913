using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings
{
    /// <summary>
    /// The layout and division profile settings of one sheathing (or part) layer, shown on the
    /// layout and division profile tabs.
    /// </summary>
    public class SheathingLayoutSettings : UiGroupCaption
    {
    }
}
