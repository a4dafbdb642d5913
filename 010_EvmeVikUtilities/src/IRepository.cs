namespace EvmeVik.Utilities
{
    /// <summary>
    /// Keeps one item (for example a settings object) that is loaded and saved as a whole.
    /// </summary>
    public interface IRepository<T>
    {
        T Load();

        void Save(T item);
    }
}
