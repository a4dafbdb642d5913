namespace EvmeVik.Repository.Data.Factory.Interfaces
{
    /// <summary>
    /// Builds a T from an argument.
    /// </summary>
    public interface IFactory<T, TArg>
    {
        T Construct(TArg argument);
    }
}
