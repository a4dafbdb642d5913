namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.CommonOpeningConfiguration
{
    /// <summary>
    /// Whether openings are framed with the configurations shared by all frames.
    /// </summary>
    public static class CommonOpeningConfigurationManager
    {
        public static bool EnableCommonOpeningConfigurations { get; set; }
    }
}
