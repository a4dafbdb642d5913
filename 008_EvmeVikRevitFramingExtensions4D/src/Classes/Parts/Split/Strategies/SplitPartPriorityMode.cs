namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies
{
    /// <summary>
    /// Which lines a splitting round cuts with first: vertical or horizontal; Invalid when no line
    /// crosses the part.
    /// </summary>
    public enum SplitPartPriorityMode
    {
        PrioritizeVertical,
        PrioritizeHorizontal,
        Invalid,
    }
}
