using System.Collections.Generic;
using System.Linq;
using EvmeVik.CollectionExtensions;
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// Shows only the one item of the inner repository with the given id.
    /// </summary>
    public class OneItemRepository<T> : IGetRepositoryWithMaybe<T>
    {
        private readonly IGetRepositoryWithMaybe<T> _repository;
        private readonly string _id;

        public OneItemRepository(IGetRepositoryWithMaybe<T> repository, string id)
        {
            _repository = repository;
            _id = id;
        }

        public List<T> Get()
        {
            Maybe<T> item = Get(_id);
            return item.HasValue ? new List<T> { item.Value } : new List<T>();
        }

        public Maybe<T> Get(string id) => id == _id ? _repository.Get(id) : Maybe<T>.None();
    }
}
