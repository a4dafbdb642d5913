namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// The kind of opening a frame is built around.
    /// </summary>
    public enum WallOpeningType
    {
        Opening,
        Window,
        Door,
    }
}
