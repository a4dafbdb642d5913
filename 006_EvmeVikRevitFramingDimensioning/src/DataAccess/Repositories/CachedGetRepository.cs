/*
 * Reads a repository's full list once and answers every later list or id request from that stored
 * list. Later changes in the inner repository are not seen by this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.CollectionExtensions;
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// Reads the inner repository once and answers from that copy afterwards, by the id the
    /// selector gives.
    /// </summary>
    public class CachedGetRepository<T> : IGetRepositoryWithMaybe<T>
    {
        private readonly IGetRepositoryWithMaybe<T> _repository;
        private readonly Func<T, string> _idSelector;
        private List<T> _items;

        public CachedGetRepository(IGetRepositoryWithMaybe<T> repository, Func<T, string> idSelector)
        {
            _repository = repository;
            _idSelector = idSelector;
        }

        /// <summary>
        /// The first call stores the inner list, and later calls return that same list object. A
        /// caller that changes it therefore changes the cache.
        /// </summary>
        public List<T> Get() => _items ?? (_items = _repository.Get());

        /// <summary>
        /// A linear search that compares the selector's id with ordinal string equality. With
        /// duplicate ids the first item in the list wins.
        /// </summary>
        public Maybe<T> Get(string id)
        {
            T item = Get().FirstOrDefault(i => _idSelector(i) == id);
            return item == null ? Maybe<T>.None() : Maybe<T>.Some(item);
        }
    }
}
