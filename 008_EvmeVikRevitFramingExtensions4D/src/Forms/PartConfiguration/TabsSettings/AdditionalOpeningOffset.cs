using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings
{
    /// <summary>
    /// The additional offsets of one sheathing (or part) layer around openings, shown on the
    /// opening tab.
    /// </summary>
    public class AdditionalOpeningOffset : UiGroupCaption
    {
    }
}
