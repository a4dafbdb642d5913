using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// Settings page of one nogging block; blocks are told apart in the tree by their number.
    /// </summary>
    public class NoggingBlockVm : IRuleParameterExtendedProvider
    {
        public string TAG { get; set; }

        public string DisplayName { get; set; }

        public string GroupName { get; set; }

        public StudType StudsType { get; set; }

        /// <summary>
        /// Zero-based position of the block.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Suffix for the caption: a space and the block number (index + 1).
        /// </summary>
        public string GetIndexString()
        {
            return " " + (Index + 1);
        }
    }
}
