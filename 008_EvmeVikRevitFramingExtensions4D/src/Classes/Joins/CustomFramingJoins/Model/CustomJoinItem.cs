using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// One member of a custom join as its definition describes it.
    /// </summary>
    public class CustomJoinItem
    {
        /// <summary>
        /// When true, the member takes its type from outside the join (in openings: from the
        /// frame's stud block) instead of its own.
        /// </summary>
        public bool ReplaceTypeWithExternalType { get; set; }

        public SerializedType TypeDefinition { get; set; }

        /// <summary>
        /// Where the member is placed across the wall.
        /// </summary>
        public JoinItemPossition Possition { get; set; }

        /// <summary>
        /// The member is turned by 90 degrees: its depth runs along the wall, its width across.
        /// </summary>
        public bool Rotate90 { get; set; }

        /// <summary>
        /// Where a turned member is placed across the wall when its position is the standard one.
        /// </summary>
        public JoinItemRotatedPositionType RotatedPosition { get; set; }
    }
}
