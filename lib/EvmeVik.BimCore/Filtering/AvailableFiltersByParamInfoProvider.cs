/*
 * Turns parameter descriptions into filters by parameter value for the container's document. Each
 * description is tried first as a parameter object the factory accepts for filtering, then as a
 * built-in parameter; one that fits neither adds nothing. Filters keep the input order, and a
 * filter whose Guid matches one already kept is dropped.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.CommonControls.Filtering.Implementations.FiltersBy;
using EvmeVik.ElementExtentions;

namespace EvmeVik.BimCore.Filtering
{
    /// <summary>
    /// The filters by parameter value the user can choose from: one for each parameter
    /// described (an instance or a type parameter), each once.
    /// </summary>
    public class AvailableFiltersByParamInfoProvider : IValueProvider<List<ParameterInfo>, IEnumerable<IFilterBy<Element, Parameter, object>>>
    {
        /// <summary>
        /// The document is read from this container on each Provide call, not at construction.
        /// </summary>
        private readonly DocumentContainer _docH;

        public AvailableFiltersByParamInfoProvider(DocumentContainer docH)
        {
            _docH = docH;
        }

        public IEnumerable<IFilterBy<Element, Parameter, object>> Provide(List<ParameterInfo> paramInfos)
        {
            Document document = _docH?.Doc;
            var filters = new List<IFilterBy<Element, Parameter, object>>();
            // A null list gives an empty result.
            foreach (ParameterInfo info in paramInfos ?? new List<ParameterInfo>())
            {
                IFilterBy<Element, Parameter, object> filter = null;
                if (info.P != null && ElementFilterByFactory.IsValidParameterForFiltering(info.P))
                    filter = ElementFilterByFactory.GetParameterFilter(info.P, document, info.Instance);
                else if (info.IsBuiltinParameter)
                    filter = ElementFilterByFactory.GetBuiltinParameterFilter(info.BuiltinParam, document, info.StorageType, info.Name, info.Instance);
                // E.g. one parameter listed twice gives two filters with one Guid, and only the
                // first is kept.
                if (filter != null && filters.All(f => f.Guid != filter.Guid))
                    filters.Add(filter);
            }
            return filters;
        }
    }
}
