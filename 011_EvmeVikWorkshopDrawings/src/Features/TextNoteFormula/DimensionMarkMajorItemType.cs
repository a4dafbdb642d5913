namespace EvmeVik.WorkshopDrawings.Features.TextNoteFormula
{
    /// <summary>
    /// What one item of a dimension text formula shows.
    /// </summary>
    public enum DimensionMarkMajorItemType
    {
        Quantity,
        DimensionName,
        DimensionComment
    }
}
