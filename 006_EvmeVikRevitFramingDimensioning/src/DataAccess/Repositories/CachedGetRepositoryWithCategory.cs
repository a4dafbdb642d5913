using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.CollectionExtensions;
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// Reads the repository once, and each category once, then answers from memory.
    /// </summary>
    public class CachedGetRepositoryWithCategory<T> : IGetRepositoryWithCategoryAndId<T>
    {
        private readonly IGetRepositoryWithCategoryAndId<T> _repository;
        private readonly Func<T, string> _idSelector;
        private readonly Dictionary<int, List<T>> _byCategory = new Dictionary<int, List<T>>();
        private List<T> _items;

        public CachedGetRepositoryWithCategory(IGetRepositoryWithCategoryAndId<T> repository, Func<T, string> idSelector)
        {
            _repository = repository;
            _idSelector = idSelector;
        }

        /// <summary>
        /// The full list and each category are cached separately, and one cache never refreshes the
        /// other.
        /// </summary>
        public List<T> Get() => _items ?? (_items = _repository.Get());

        public List<T> GetForCatagory(int categoryId)
        {
            // Each category is read from the inner repository once. An empty result is cached too.
            if (!_byCategory.TryGetValue(categoryId, out List<T> items))
                _byCategory[categoryId] = items = _repository.GetForCatagory(categoryId);
            return items;
        }

        public Maybe<T> Get(string id)
        {
            // The lookup searches the full list, never the category caches.
            T item = Get().FirstOrDefault(i => _idSelector(i) == id);
            return item == null ? Maybe<T>.None() : Maybe<T>.Some(item);
        }
    }
}
