namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The siding edges a trimming command is set for; the _NrN suffix is the number the settings picture shows.
    /// </summary>
    public enum SidingTrimmingType
    {
        OpeningTopEdge_Nr1,
        OpeningSideEdges_Nr2,
        OpeningBottomEdge_Nr3,
        VerticalPanelTopEnd_Nr4,
        VerticalPanelBottomEnd_Nr5,
        HorizontalPanelEnds,
    }
}
