using EvmeVik.SplitExtentions.Enums;

namespace EvmeVik.SplitExtentions
{
    /// <summary>
    /// Whether parts are split and how the split lines are spaced.
    /// </summary>
    public class SplitSettings
    {
        public bool IsSplitTabEnabled { get; set; }

        /// <summary>
        /// The chosen spacing; null while none is chosen.
        /// </summary>
        public SpacingType? SplitSpacingTypeOption { get; set; }
    }
}
