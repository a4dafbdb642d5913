using EvmeVik.Common.BooleanOperations;

namespace EvmeVik.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// One saved filter: the filter and criteria by their Guids, the search term as typed
    /// (Criteria), the typed API value when it is not text (CriteriaApi: a number in internal
    /// units) and the boolean operation joining it to the filter before.
    /// </summary>
    public class PersistedFilterWithBooleanOperation
    {
        public string FilterByGuid { get; set; }
        public string FilterCriteriaGuid { get; set; }
        public string Criteria { get; set; }
        public object CriteriaApi { get; set; }
        public BooleanOperation BooleanOperation { get; set; }
    }
}
