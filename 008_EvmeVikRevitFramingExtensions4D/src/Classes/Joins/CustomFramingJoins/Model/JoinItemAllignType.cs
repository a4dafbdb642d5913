namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// How a member of a custom join is aligned to the wall it is placed in.
    /// </summary>
    public enum JoinItemAllignType
    {
        Standart,
        Center,
        External,
        Internal,
    }
}
