namespace EvmeVik.Common.BooleanOperations
{
    /// <summary>
    /// How a filter joins the result of the filters before it.
    /// </summary>
    public enum BooleanOperation
    {
        And,
        Or
    }
}
