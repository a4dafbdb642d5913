namespace EvmeVik.Global
{
    /// <summary>
    /// A three-step toggle: none, first, second.
    /// </summary>
    public enum State
    {
        None,
        First,
        Second
    }
}
