namespace EvmeVik.Common.Filtering.Interfaces
{
    /// <summary>
    /// A criteria of a filter ("equals", "contains", "greater than" ...): whether an item's value
    /// matches the value the user gave. Guid identifies it in saved configurations.
    /// </summary>
    public interface ICriteriaComparer<TValue>
    {
        string Name { get; }
        string Guid { get; }

        bool Matches(TValue value, TValue criteria);
    }
}
