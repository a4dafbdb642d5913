namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// The wall connection a custom join is set up for: a free end (F), a free end at an L corner
    /// (FreeL), an L corner, a T join or a V (angled) join.
    /// </summary>
    public enum CustomJoinConnectionType
    {
        F,
        FreeL,
        L,
        T,
        V,
    }
}
