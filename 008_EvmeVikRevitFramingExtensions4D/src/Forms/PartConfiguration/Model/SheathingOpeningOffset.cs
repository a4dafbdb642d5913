using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model
{
    /// <summary>
    /// The opening settings of one sheathing (or part) layer: how far a split made on an opening
    /// side is moved off that side (Offset).
    /// </summary>
    public class SheathingOpeningOffset : UiGroupCaption
    {
        public AdditionalOpeningOffset Offset { get; set; } = new AdditionalOpeningOffset();
    }
}
