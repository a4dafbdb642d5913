using System.ComponentModel;

namespace EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes
{
    /// <summary>
    /// How the through wall of a T join is framed where the other wall meets it, counted like
    /// FrameEndType (NY studs along, NX across, NZ flat); _CustomJoin uses a custom join
    /// configuration. Only the member the code names is kept.
    /// </summary>
    public enum TJoinType
    {
        [Description("Custom join")]
        _CustomJoin,
    }
}
