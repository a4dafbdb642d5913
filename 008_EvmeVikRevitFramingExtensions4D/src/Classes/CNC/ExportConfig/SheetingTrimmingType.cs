namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The sheathing edges a trimming command is set for; the _NrN suffix is the number the settings picture shows.
    /// </summary>
    public enum SheetingTrimmingType
    {
        OpeningEdges_Nr1,
        SheetingEnds_Nr2,
        SheetingSides_Nr3,
        SheetingHoles_Nr4,
        SheetingHoles_Nr5,
        InternalSheatingEdges_Nr6,
    }
}
