namespace EvmeVik.SplitExtentions.Enums
{
    /// <summary>
    /// Where split lines are placed along a part.
    /// </summary>
    public enum SpacingType
    {
        /// <summary>At both sides of each insert (window, door, opening) of the part's host.</summary>
        AroundInserts
    }
}
