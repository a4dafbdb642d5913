using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// How a tagging rule tags its elements in one kind of view: the tag family chosen, the
    /// preferred place, the leader, and the tag orientation.
    /// </summary>
    public class TaggingDetails
    {
        public ElementViewType ViewType { get; set; }

        public TaggingConfigItem TaggingTemplate { get; set; } = new TaggingConfigItem();

        public TagPreferredPosition PreferredPosition { get; set; } = new TagPreferredPosition();

        public TagLeaderConfig LeaderConfig { get; set; } = new TagLeaderConfig();

        public TagOrientation TagOrientation { get; set; } = TagOrientation.Horizontal;

        /// <summary>
        /// The orientation is a choice only where elements are seen along their length, not in
        /// their cross section.
        /// </summary>
        public bool IsTagOrientationVisible => ViewType != ElementViewType.Section;
    }
}
