namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The nailer layers whose positions are marked on the layer below; the _NrN suffix is the number the settings picture shows.
    /// </summary>
    public enum MarkingLayerType
    {
        VerticalNailers_Nr1,
        HorizontalNailers_Nr2,
    }
}
