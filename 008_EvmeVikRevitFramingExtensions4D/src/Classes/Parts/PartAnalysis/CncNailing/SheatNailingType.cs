namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing
{
    /// <summary>
    /// Whether sheathing gets all its nailing lines (Complete) or none.
    /// </summary>
    public enum SheatNailingType
    {
        None,
        Complete,
    }
}
