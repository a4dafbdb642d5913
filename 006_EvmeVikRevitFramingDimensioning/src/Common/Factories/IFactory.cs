namespace EvmeVik.Revit.FramingDimensioning.Common.Factories
{
    using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;

    /// <summary>
    /// Create instance of T
    /// </summary>
    /// <typeparam name="T">Type to create</typeparam>
    public interface IFactory<T>
    {
        /// <summary>
        /// Create new instance of T
        /// </summary>
        /// <returns>New Instance of T</returns>
        T Create();
    }

    /// <summary>
    /// One element helper factory
    /// </summary>
    public interface IFactory<T, THelper>
    {
        /// <summary>
        /// Create new instance of T
        /// </summary>
        /// <param name="helper">Base on helper</param>
        /// <returns>New Instance of T</returns>
        T Create(THelper helper);
    }

    /// <summary>
    /// Two elements helper factory
    /// </summary>
    public interface IFactory<T, THelper, TSecondHelper>
    {
        /// <summary>
        /// Create new instance of T
        /// </summary>
        /// <param name="elementPositionInView">Create based on element position in view</param>
        /// <param name="measureFromSide">Create measure from side</param>
        /// <returns>New Instance of T</returns>
        T Create(TSecondHelper elementPositionInView, MeasureSide measureFromSide);
    }
}
