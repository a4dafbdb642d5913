namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The membrane nailing lines; the _NrN suffix is the number the settings picture shows.
    /// </summary>
    public enum MembraneNailingOffsetType
    {
        FromTopEdge_Nr1,
        VerticalEdge_Nr2,
    }
}
