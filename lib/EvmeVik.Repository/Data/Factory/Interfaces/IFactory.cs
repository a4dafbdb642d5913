namespace EvmeVik.Repository.Data.Factory.Interfaces
{
    /// <summary>
    /// Builds a T.
    /// </summary>
    public interface IFactory<T>
    {
        T Construct();
    }
}
