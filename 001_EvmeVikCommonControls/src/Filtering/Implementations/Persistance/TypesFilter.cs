namespace EvmeVik.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// Saved filters over element types, which the framing configuration windows are opened
    /// with and hand on to their view models.
    /// </summary>
    public class TypesFilter : FilteringRules
    {
    }
}
