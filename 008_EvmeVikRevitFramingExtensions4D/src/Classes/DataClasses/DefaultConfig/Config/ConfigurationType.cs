namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config
{
    /// <summary>
    /// What a framing configuration builds: the (bearing) wood frame, the default, or one of the
    /// other layers; NONE for none of them.
    /// </summary>
    public enum ConfigurationType
    {
        Wood,
        Siding,
        VerticalSiding,
        Batting,
        WoodLog,
        NONE,
    }
}
