namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// Where a rotated member of a custom join is placed: found from the join (with or without the
    /// depth of the joining), against the connected wall, or at the center on the external or
    /// internal side.
    /// </summary>
    public enum JoinItemRotatedPositionType
    {
        Automatic,
        AutomaticDepthByJoining,
        OppositeSideOfConnectedWall,
        OutsideNearConnectedWall,
        CenterExternal,
        CenterInternal,
    }
}
