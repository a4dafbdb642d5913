namespace EvmeVik.Common.Filtering.Interfaces
{
    /// <summary>
    /// A named filter of T items by a TBy property (for example an element by one of its
    /// parameters) holding a TValue. Guid identifies it in saved configurations.
    /// </summary>
    public interface IFilterBy<T, TBy, TValue>
    {
        string Name { get; }
        string Guid { get; }
    }
}
