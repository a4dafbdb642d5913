/*
 * Wraps a read-only repository and converts each item it returns with the given cast. Lists and
 * single lookups both go through the inner repository on every call; nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.CollectionExtensions;
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.DecoratingRepositories
{
    /// <summary>
    /// The inner repository's items, each turned into another form by the cast.
    /// </summary>
    public class CastRepository<TFrom, TTo> : IGetRepositoryWithMaybe<TTo>
    {
        private readonly IGetRepositoryWithMaybe<TFrom> _repository;
        private readonly Func<TFrom, TTo> _cast;

        public CastRepository(IGetRepositoryWithMaybe<TFrom> repository, Func<TFrom, TTo> cast)
        {
            _repository = repository;
            _cast = cast;
        }

        /// <summary>
        /// Every item is cast at once into a new list, so the cast runs for every item on each
        /// call.
        /// </summary>
        public List<TTo> Get() => _repository.Get().Select(_cast).ToList();

        /// <summary>
        /// A missing id stays None, and the cast is never called for it; only a found item is
        /// converted.
        /// </summary>
        public Maybe<TTo> Get(string id)
        {
            Maybe<TFrom> item = _repository.Get(id);
            return item.HasValue ? Maybe<TTo>.Some(_cast(item.Value)) : Maybe<TTo>.None();
        }
    }
}
