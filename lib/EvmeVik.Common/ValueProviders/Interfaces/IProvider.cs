namespace EvmeVik.Common.ValueProviders.Interfaces
{
    /// <summary>
    /// Provides a value that needs no input.
    /// </summary>
    public interface IProvider<out T>
    {
        T Provide();
    }
}
