namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing
{
    /// <summary>
    /// How a nail spacing that does not divide the line is rounded: not at all, to the next
    /// smaller or to the next larger spacing.
    /// </summary>
    public enum RoundingType
    {
        None,
        Down,
        Up,
    }
}
