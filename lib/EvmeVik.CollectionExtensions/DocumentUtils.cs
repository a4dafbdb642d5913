namespace EvmeVik.CollectionExtensions
{
    /// <summary>
    /// 008's makeshift-assembly view updater imports this class statically but calls no member of
    /// it that could be identified (its document helpers come from EvmeVik.ElementUtils); it stays
    /// empty and internal so no name becomes ambiguous.
    /// </summary>
    internal static class DocumentUtils
    {
    }
}
