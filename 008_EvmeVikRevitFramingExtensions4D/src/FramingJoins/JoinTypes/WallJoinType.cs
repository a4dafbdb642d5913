namespace EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes
{
    /// <summary>
    /// The kinds of wall join a frame end can be at: L corner (LI: the inner wall of the corner),
    /// T join, free end (F, no other wall) and V (angled) join.
    /// </summary>
    public enum WallJoinType
    {
        L,
        LI,
        T,
        F,
        V,
    }
}
