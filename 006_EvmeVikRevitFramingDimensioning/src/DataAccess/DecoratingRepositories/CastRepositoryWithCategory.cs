/*
 * Wraps a repository that can list by category and by id, converting items with the cast and
 * keeping only those the filter accepts. The filter sees the converted items, and lists, category
 * lists and single lookups all apply it the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.CollectionExtensions;
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.DecoratingRepositories
{
    /// <summary>
    /// Shows a repository's items cast to another type, leaving out those the filter refuses.
    /// </summary>
    public class CastRepositoryWithCategory<TFrom, TTo> : IGetRepositoryWithCategoryAndId<TTo>
    {
        private readonly IGetRepositoryWithCategoryAndId<TFrom> _repository;
        private readonly Func<TFrom, TTo> _cast;
        private readonly Func<TTo, bool> _filter;

        public CastRepositoryWithCategory(IGetRepositoryWithCategoryAndId<TFrom> repository, Func<TFrom, TTo> cast, Func<TTo, bool> filter)
        {
            _repository = repository;
            _cast = cast;
            _filter = filter;
        }

        /// <summary>
        /// The cast runs before the filter, so the filter decides on the TTo form.
        /// </summary>
        public List<TTo> Get() => _repository.Get().Select(_cast).Where(_filter).ToList();

        /// <summary>
        /// The category id goes to the inner repository unchanged; the cast and filter then apply
        /// as in Get().
        /// </summary>
        public List<TTo> GetForCatagory(int categoryId) => _repository.GetForCatagory(categoryId).Select(_cast).Where(_filter).ToList();

        /// <summary>
        /// An item that exists but is refused by the filter comes back None, the same as a missing
        /// id. A lookup therefore never returns something the list would leave out.
        /// </summary>
        public Maybe<TTo> Get(string id)
        {
            Maybe<TFrom> item = _repository.Get(id);
            return item.HasValue && _filter(_cast(item.Value)) ? Maybe<TTo>.Some(_cast(item.Value)) : Maybe<TTo>.None();
        }
    }
}
