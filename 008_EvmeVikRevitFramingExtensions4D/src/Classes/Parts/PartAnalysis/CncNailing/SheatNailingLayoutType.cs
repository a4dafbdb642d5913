namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing
{
    /// <summary>
    /// How the nails of a sheathing nailing line are laid out: from the start of the line at the
    /// spacing, or spread evenly over the line.
    /// </summary>
    public enum SheatNailingLayoutType
    {
        FromStart,
        Evenly,
    }
}
