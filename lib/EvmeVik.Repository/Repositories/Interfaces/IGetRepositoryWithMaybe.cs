using System.Collections.Generic;

namespace EvmeVik.Repository.Repositories.Interfaces
{
    /// <summary>
    /// Gives all items, or one by id as a Maybe.
    /// </summary>
    public interface IGetRepositoryWithMaybe<T> : IGetRepositoryWithId<T>
    {
        List<T> Get();
    }
}
