namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig
{
    /// <summary>
    /// The marking pages that can carry their own control visibility (MarkingConfigUISettings.TabsUiSettings):
    /// one per marking node of the marking window.
    /// </summary>
    public enum MarkingUiCategory
    {
        Plates,
        Studs,
        CltPanels,
        Module,
        Details,
    }
}
