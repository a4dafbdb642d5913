namespace EvmeVik.Revit.FramingExtensions4D.Forms.CncExporter.DataClasses
{
    /// <summary>
    /// A CNC export configuration, saved as one XML file named after it.
    /// </summary>
    public class CncConfig
    {
        public string ConfigurationName { get; set; }
    }
}
