using System.ComponentModel;

namespace EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes
{
    /// <summary>
    /// How the through wall of a T join is framed where the other wall meets it, counted like
    /// FrameEndType (NY studs along, NX across, NZ flat); _CustomJoin uses a custom join
    /// configuration.
    /// </summary>
    public enum TJoinType
    {
        [Description("No extra members")]
        _0Y0X0Z,
        [Description("2 studs along")]
        _2Y0X0Z,
        [Description("1 stud across")]
        _0Y1X0Z,
        [Description("2 studs along, 1 across")]
        _2Y1X0Z,
        [Description("1 flat stud")]
        _0Y0X1Z,
        [Description("Custom join")]
        _CustomJoin,
    }
}
