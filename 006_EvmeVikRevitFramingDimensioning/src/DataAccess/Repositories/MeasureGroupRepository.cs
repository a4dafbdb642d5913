using System.Collections.Generic;
using System.Linq;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.Model;
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// What a rule's measurements may be grouped by: whether the element is in front in the view,
    /// or one of the parameters of the categories that hold it (the value: those categories; an
    /// empty set stands for every category).
    /// </summary>
    public class MeasureGroupRepository : IGetRepositoryWithCategoryAndId<DisplayModel<HashSet<int>>>
    {
        private readonly SmartDimensionsAvailableParametersProvider _parametersProvider;
        private List<DisplayModel<HashSet<int>>> _groups;

        public MeasureGroupRepository(SmartDimensionsAvailableParametersProvider parametersProvider)
        {
            _parametersProvider = parametersProvider;
        }

        public List<DisplayModel<HashSet<int>>> Get() => _groups ?? (_groups = Load());

        public List<DisplayModel<HashSet<int>>> GetForCatagory(int categoryId) =>
            Get().Where(g => g.Value.Count == 0 || g.Value.Contains(categoryId)).ToList();

        public Maybe<DisplayModel<HashSet<int>>> Get(string id)
        {
            DisplayModel<HashSet<int>> group = Get().FirstOrDefault(g => g.Id == id);
            return group == null ? Maybe<DisplayModel<HashSet<int>>>.None() : Maybe<DisplayModel<HashSet<int>>>.Some(group);
        }

        private List<DisplayModel<HashSet<int>>> Load()
        {
            var groups = new List<DisplayModel<HashSet<int>>> { new DisplayModel<HashSet<int>>("3", "Is Front in View", new HashSet<int>()) };
            groups.AddRange(_parametersProvider.CachedParametersByCategory
                .SelectMany(c => c.Value.Select(f => new { Category = c.Key, Filter = f }))
                .GroupBy(p => p.Filter.Guid)
                .Select(g => new DisplayModel<HashSet<int>>(g.Key, g.First().Filter.Name, new HashSet<int>(g.Select(p => p.Category)))));
            return groups;
        }
    }
}
