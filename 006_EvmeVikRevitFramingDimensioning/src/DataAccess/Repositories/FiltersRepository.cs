using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.Filtering.Implementations.Filters;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Model;
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// The element filters a rule may choose; "&lt;None&gt;" lets every element through.
    /// </summary>
    public class FiltersRepository : IGetRepositoryWithMaybe<DisplayModel<IFilterProvider>>
    {
        private readonly List<DisplayModel<IFilterProvider>> _filters;

        public FiltersRepository()
        {
            // The only entry is "<None>", whose filter lets every element through.
            DisplayModel none = DisplayModel.GetNone();
            _filters = new List<DisplayModel<IFilterProvider>>
            {
                new DisplayModel<IFilterProvider>(none.Id, none.Name, new EmptyFilterProvider())
            };
        }

        /// <summary>
        /// A copy is returned, so callers cannot add to or remove from the repository's list; the
        /// items themselves are shared.
        /// </summary>
        public List<DisplayModel<IFilterProvider>> Get() => _filters.ToList();

        public Maybe<DisplayModel<IFilterProvider>> Get(string id)
        {
            // An unknown id gives None.
            DisplayModel<IFilterProvider> filter = _filters.FirstOrDefault(f => f.Id == id);
            return filter == null ? Maybe<DisplayModel<IFilterProvider>>.None() : Maybe<DisplayModel<IFilterProvider>>.Some(filter);
        }

        private class EmptyFilterProvider : IFilterProvider
        {
            public IFilter<Element> Provide() => new EmptyFilter<Element>();
        }
    }
}
