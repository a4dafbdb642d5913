namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// Where a member of a custom join is placed across the wall: the join's standard place, the
    /// center, or a side (1 and 2 are the two members of a pair), or the center of the connected
    /// wall's layer on its opposite side.
    /// </summary>
    public enum JoinItemPossition
    {
        Standart,
        Center,
        CenterSide1,
        CenterSide2,
        ExternalSide1,
        ExternalSide2,
        InternalSide1,
        InternalSide2,
        ConnectedLayerOppositeSideCenter,
    }
}
