namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model
{
    /// <summary>
    /// Where a part is split vertically near an opening: not at all, at the opening side, or at the
    /// nearest stud or king stud.
    /// </summary>
    public enum SplitVerticalyNearOpeningType
    {
        NoSplit,
        OnOpeningSide,
        OnNearestStud,
        OnNearestKing
    }
}
