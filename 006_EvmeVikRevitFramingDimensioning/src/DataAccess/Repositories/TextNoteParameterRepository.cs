using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Model;
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// The parameters a text note may show, by their filters' guid and name.
    /// </summary>
    public class TextNoteParameterRepository : IGetRepositoryWithCategory<DisplayModel>
    {
        private readonly IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object>> _parameterFilters;

        public TextNoteParameterRepository(IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object>> parameterFilters)
        {
            _parameterFilters = parameterFilters;
        }

        public List<DisplayModel> Get() => ToDisplayModels(_parameterFilters.Get());

        /// <summary>
        /// Category selection is left to the filter repository.
        /// </summary>
        public List<DisplayModel> GetForCatagory(int categoryId) => ToDisplayModels(_parameterFilters.GetForCatagory(categoryId));

        /// <summary>
        /// Each display model takes its id from the filter's Guid and its text from the filter's
        /// Name.
        /// </summary>
        private static List<DisplayModel> ToDisplayModels(IEnumerable<IFilterBy<Element, Parameter, object>> filters) =>
            filters.Select(f => new DisplayModel(f.Guid, f.Name)).ToList();
    }
}
