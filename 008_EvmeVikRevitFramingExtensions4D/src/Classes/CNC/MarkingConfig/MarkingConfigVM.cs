namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig
{
    /// <summary>
    /// The marking settings a marking tab shows (frame, plates, CLT panels, modules); the tab
    /// providers take it to refresh their pictures.
    /// </summary>
    public class MarkingConfigVM
    {
    }
}
