namespace EvmeVik.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// The three saved filters of the three-filter dialog. An array, so that reading the XML
    /// replaces the three empty filters a new instance starts with.
    /// </summary>
    public class FilteringRules : IFilters
    {
        public PersistedFilterWithBooleanOperation[] Filters { get; set; } =
        {
            new PersistedFilterWithBooleanOperation(),
            new PersistedFilterWithBooleanOperation(),
            new PersistedFilterWithBooleanOperation()
        };
    }
}
