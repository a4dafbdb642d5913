/*
 * Repository of Element parameter filters grouped by integer category id. It extends a
 * category-based get interface and exposes the per-category filter lists as a dictionary keyed by
 * category id.
 */
using Autodesk.Revit.DB;
using EvmeVik.Repository.Repositories.Interfaces;
using System.Collections.Generic;
using EvmeVik.Common.Filtering.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories
{
    public interface ISmartDimensionsAvailableParameterFilters : IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object>>
    {
        List<IFilterBy<Element, Parameter, object>> GetForCatagory(int categoryId);

        List<IFilterBy<Element, Parameter, object>> Get();

        Dictionary<int, List<IFilterBy<Element, Parameter, object>>> CachedParametersByCategory { get; }
    }
}
