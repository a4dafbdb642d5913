namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark.Numbering
{
    /// <summary>
    /// Options of the numbering setup. The SortStr options are obsolete: loading a configuration
    /// moves a selected one into a sort-string slot and removes it.
    /// </summary>
    public enum SortAndNumberingType
    {
        WritePossitionForCncMark,
        SortStrFramingById,
        SortStrFramingByWallMark,
        SortStrFramingByAssemblyName,
        SortStrConnectionsByMark,
    }
}
