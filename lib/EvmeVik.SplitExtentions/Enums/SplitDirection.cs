namespace EvmeVik.SplitExtentions.Enums
{
    /// <summary>
    /// Which way split lines run across a profile.
    /// </summary>
    public enum SplitDirection
    {
        Horizontal,
        Vertical
    }
}
