using System.Collections.Generic;
using System.Linq;
using EvmeVik.CollectionExtensions;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// Shows only the one item of the inner repository with the given id.
    /// </summary>
    public class OneItemRepository<T> : IRepository<T>
    {
        private readonly IRepository<T> _repository;
        private readonly string _id;

        public OneItemRepository(IRepository<T> repository, string id)
        {
            _repository = repository;
            _id = id;
        }

        public List<T> Get()
        {
            // An empty list is returned when the inner repository lacks the item.
            Maybe<T> item = Get(_id);
            return item.HasValue ? new List<T> { item.Value } : new List<T>();
        }

        /// <summary>
        /// Any other id answers None without asking the inner repository.
        /// </summary>
        public Maybe<T> Get(string id) => id == _id ? _repository.Get(id) : Maybe<T>.None();

        /// <summary>
        /// Save and Delete pass any item or id through; they are not limited to this id.
        /// </summary>
        public void Save(T item) => _repository.Save(item);

        public void Delete(object id) => _repository.Delete(id);
    }
}
