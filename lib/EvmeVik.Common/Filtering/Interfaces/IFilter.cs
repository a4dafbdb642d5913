namespace EvmeVik.Common.Filtering.Interfaces
{
    /// <summary>
    /// Decides whether an item belongs to a selection.
    /// </summary>
    public interface IFilter<T>
    {
        bool Belongs(T item);
    }
}
