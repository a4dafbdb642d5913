namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The kinds of curves of a sheathing part outline that get trimmed: its four sides, inner loops (openings), inner loops touching a side, round loops (holes), and curves inside the part.
    /// </summary>
    public enum TrimCategoryEnum
    {
        Bottom,
        Top,
        Left,
        Right,
        InnerLoop,
        InnerSideLoop,
        RoundLoop,
        InternalPartCurves,
    }
}
