namespace EvmeVik.WorkshopDrawings.Features.TextNoteFormula
{
    /// <summary>
    /// One item of a dimension text formula: its value between a prefix and a suffix.
    /// </summary>
    public class TextNoteFormulaItem
    {
        public string Prefix { get; set; }
        public DimensionMarkMajorItemType Parameter { get; set; }
        public string Suffix { get; set; }
    }
}
