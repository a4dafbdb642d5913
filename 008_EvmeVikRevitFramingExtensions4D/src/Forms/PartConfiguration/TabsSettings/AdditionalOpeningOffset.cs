using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings
{
    /// <summary>
    /// The additional offsets of one sheathing (or part) layer around openings, shown on the
    /// opening tab: a split on the opening's left side moves left by LeftOffset, one on its right
    /// side moves right by RightOffset.
    /// </summary>
    public class AdditionalOpeningOffset : UiGroupCaption
    {
        public double LeftOffset { get; set; }

        public double RightOffset { get; set; }
    }
}
