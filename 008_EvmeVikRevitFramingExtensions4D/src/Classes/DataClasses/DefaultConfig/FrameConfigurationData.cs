namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// What a frame configuration is for: the configuration type whose bearing frames it builds
    /// and the kind of opening it frames.
    /// </summary>
    public class FrameConfigurationData
    {
        public Config.ConfigurationType BearingTypeOf { get; set; }

        public WallOpeningType OpeningType { get; set; }
    }
}
