namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The CNC trimming command an edge is cut with: PSG (saw) or PAF (milling).
    /// </summary>
    public enum TrimmingOperationType
    {
        PSG,
        PAF,
    }
}
