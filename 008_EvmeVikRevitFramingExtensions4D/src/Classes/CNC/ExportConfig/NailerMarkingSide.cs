namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The sides of a nailer its layout marking is printed on.
    /// </summary>
    public enum NailerMarkingSide
    {
        Left,
        Right,
        Top,
        Bottom,
        Both,
    }
}
