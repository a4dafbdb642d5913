namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The layers of a framed host whose elements the CNC export names (ElementIdNameConfig).
    /// </summary>
    public enum HostNamingLayerType
    {
        MainFrame,
        SecondaryFrame,
        VerticalNailer,
        HorizontalNailer,
        Sheeting,
        Siding,
        VerticalSiding,
        HorizontalSiding,
        Membrane,
        NailersMarking,
        Panel,
    }
}
