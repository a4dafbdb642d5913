namespace EvmeVik.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// Saved filters, joined in order by their boolean operations.
    /// </summary>
    public interface IFilters
    {
        PersistedFilterWithBooleanOperation[] Filters { get; }
    }
}
