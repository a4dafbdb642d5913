namespace EvmeVik.Revit.FramingDimensioning.Common.Selectors
{
    /// <summary>
    /// Get one or more items that you are looking for
    /// </summary>
    /// <typeparam name="T">Type of items that selector is made to retrive</typeparam>
    public interface ISelector<T>
    {
        /// <summary>
        /// Get T
        /// </summary>
        /// <returns>T</returns>
        T Get();
    }
}
