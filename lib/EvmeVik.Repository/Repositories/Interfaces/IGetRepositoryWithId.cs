using EvmeVik.CollectionExtensions;

namespace EvmeVik.Repository.Repositories.Interfaces
{
    /// <summary>
    /// Looks an item up by its id.
    /// </summary>
    public interface IGetRepositoryWithId<T>
    {
        Maybe<T> Get(string id);
    }
}
