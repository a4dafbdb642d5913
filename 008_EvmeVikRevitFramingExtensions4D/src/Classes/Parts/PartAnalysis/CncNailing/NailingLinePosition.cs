namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing
{
    /// <summary>
    /// A nailing line placed by position instead of by offset; None means the numeric offset
    /// applies.
    /// </summary>
    public enum NailingLinePosition
    {
        None,
        Center,
    }
}
