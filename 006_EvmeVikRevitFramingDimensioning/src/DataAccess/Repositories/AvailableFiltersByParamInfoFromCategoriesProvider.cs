/*
 * Turns a list of built-in categories into parameter filters by chaining two steps: a
 * parameter-info provider gathers parameter descriptions from elements of those categories, then
 * AvailableFiltersByParamInfoProvider builds filters from those descriptions. The constructor
 * fixes the settings for every call: the collector filter, an extra element filter, whether
 * instance parameters are collected, and whether shared parameters are kept apart from instance
 * ones. Any exception during collection is swallowed and yields an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.BimCore.Filtering;
using EvmeVik.BimCore.Services.Parameters;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementExtentions;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;

public class AvailableFiltersByParamInfoFromCategoriesProvider : IValueProvider<List<BuiltInCategory>, List<IFilterBy<Element, Parameter, object>>>
{
    private readonly DocumentContainer _docH;
    private readonly IValueProvider<List<BuiltInCategory>, ElementFilter> _collectorFilterProvider;
    private readonly IFilter<Element> _multiElementsFilter;
    private readonly IElementParametersProvider _instanceParametersProvider;
    private readonly bool _separateSharedParametersFromInstance;
        
    public AvailableFiltersByParamInfoFromCategoriesProvider(DocumentContainer docH, 
        IValueProvider<List<BuiltInCategory>, 
            ElementFilter> collectorFilterProvider,
        IFilter<Element> multiElementsFilter, 
        bool collectInstanceParameters, 
        bool separateSharedParametersFromInstance = false)
    {
        _docH = docH;
        _collectorFilterProvider = collectorFilterProvider;
        _multiElementsFilter = multiElementsFilter;
        // Starts as the empty provider, so instance parameters are skipped unless
        // collectInstanceParameters is true.
        _instanceParametersProvider = new EmptyElementParametersProvider();
        if (collectInstanceParameters) {
            _instanceParametersProvider = new ElementInstanceParametersProvider();
        }
        _separateSharedParametersFromInstance = separateSharedParametersFromInstance;
    }
        
    public List<IFilterBy<Element, Parameter, object>> Provide(List<BuiltInCategory> categories)
    {           
        try {

            // Both providers are built on each call rather than in the constructor, so every
            // Provide call reads the document again through _docH.
            var paramInfosProvider =
                new ParamInfosByCategoriesProvider(_docH, _collectorFilterProvider,
                    _multiElementsFilter,
                    _instanceParametersProvider,
                    null,
                    _separateSharedParametersFromInstance);
                
            var filterProvider = new AvailableFiltersByParamInfoProvider(_docH);
            var paramInfos = paramInfosProvider.Provide(categories);
            var filters = filterProvider.Provide(paramInfos);
            return filters.ToList();
        } catch {}
        return [];
    }
}
