namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The CNC export configuration a layer of a host type is exported with: its GUID, which stays
    /// when the configuration is renamed, and its name as last seen.
    /// </summary>
    public class HostObjectLayerConfigVM
    {
        public string ConfigurationGUID { get; set; }

        public string ConfigurationName { get; set; }
    }
}
