namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing
{
    /// <summary>
    /// The CNC command siding is nailed with: FST, NPA, or both.
    /// </summary>
    public enum SidingNailingCommand
    {
        FST,
        NPA,
        Both,
    }
}
