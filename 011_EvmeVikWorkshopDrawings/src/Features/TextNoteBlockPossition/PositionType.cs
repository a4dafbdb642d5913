namespace EvmeVik.WorkshopDrawings.Features.TextNoteBlockPossition
{
    /// <summary>
    /// Where a text note block stands around an element: on one of its four sides or in the middle
    /// of it, vertically or horizontally.
    /// </summary>
    public enum PositionType
    {
        Left,
        Right,
        Top,
        Bottom,
        MiddleVertical,
        MiddleHorizontal
    }
}
