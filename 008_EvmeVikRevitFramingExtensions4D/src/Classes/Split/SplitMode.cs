namespace EvmeVik.Revit.FramingExtensions4D.Classes.Split
{
    /// <summary>
    /// Whether plates are split at a frame join.
    /// </summary>
    public enum SplitMode
    {
        NoSplit,
        Split,
    }
}
