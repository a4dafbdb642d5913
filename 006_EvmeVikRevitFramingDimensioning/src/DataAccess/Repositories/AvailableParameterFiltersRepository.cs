/*
 * Repository of parameter filters offered for elements, combining three built-in filters (an empty
 * choice, family name and type name) with filters obtained from an
 * ISmartDimensionsAvailableParameterFilters provider. The built-ins are created eagerly in the
 * constructor. The full list is assembled lazily on first access to AllAvailableFilters and then
 * kept until replaced through its setter. Lookups by id search that full list by Guid, while
 * per-category requests bypass it and join the built-ins with the provider's per-category cache.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.Filtering.Implementations.FiltersBy;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.CommonControls.Filtering.Implementations.FiltersBy;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Providers;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;

public class AvailableParameterFiltersRepository : IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object?>>,
    IGetRepositoryWithMaybe<IFilterBy<Element, Parameter, object?>>,
    IGetRepositoryWithId<IFilterBy<Element, Parameter, object?>> {
        
    /// <summary>
    /// Filled once by InitBuiltin in the constructor; its order (empty, family name, type name)
    /// leads every list this repository returns.
    /// </summary>
    private readonly List<IFilterBy<Element, Parameter, object>> _builtInFilters = [];
    private List<IFilterBy<Element, Parameter, object?>>? _allAvailableFilters;
    private ISmartDimensionsAvailableParameterFilters _parametersProvider;
    /// <summary>
    /// Snapshot of the provider's per-category cache taken when the full list is built;
    /// GetForCatagory and GetCachedParametersByCategory read the provider directly instead.
    /// </summary>
    private Dictionary<int, List<IFilterBy<Element, Parameter, object?>>> _cachedParametersByCategory = [];
    private Document _doc;
    public List<IFilterBy<Element, Parameter, object?>> BuiltInFilters { get { return _builtInFilters; } }
    public List<IFilterBy<Element, Parameter, object?>>? AllAvailableFilters {
        get {
            // The first read triggers the provider's per-category collection; setting the property
            // to null forces a rebuild on the next read.
            if(_allAvailableFilters == null) {
                InitAllAvailable();
            }
            return _allAvailableFilters;
        }
        set {
            _allAvailableFilters = value;
        }
    }

    public AvailableParameterFiltersRepository(ISmartDimensionsAvailableParameterFilters parametersProvider, Document doc) {
        _doc = doc;
        _parametersProvider = parametersProvider;
        Initialize();
    }

    private void Initialize() {
        InitBuiltin();
    }

    private void InitBuiltin() {
        // Both built-in filters come from the factory for string parameters, and each then gets
        // its own value provider in place of the one the factory set.
        var builtinParameterFilterFamilyName = ElementFilterByFactory.GetBuiltinParameterFilter(
            BuiltInParameter.ELEM_FAMILY_PARAM, _doc,
            StorageType.String, null, false);
        builtinParameterFilterFamilyName.ValueProvider = new FamilyNameProvider();
        
        var builtinParameterFilterTypeName = ElementFilterByFactory.GetBuiltinParameterFilter(
            BuiltInParameter.ELEM_TYPE_PARAM, _doc,
            StorageType.String, null, false);
        builtinParameterFilterTypeName.ValueProvider = new TypeNameProvider();
        
        _builtInFilters.Add(new EmptyFilterBy<Element, Parameter>());
        _builtInFilters.Add(builtinParameterFilterFamilyName);
        _builtInFilters.Add(builtinParameterFilterTypeName);
    }

    private void InitAllAvailable() {
        _allAvailableFilters = [];
        
        _allAvailableFilters.AddRange(_builtInFilters);
        // Resulting order: built-ins, then whatever the provider's Get returns, then all
        // per-category filters flattened and sorted by name. A parameter present in several
        // categories therefore appears once for each of them.
        _allAvailableFilters.AddRange(_parametersProvider.Get());
        _cachedParametersByCategory = _parametersProvider.CachedParametersByCategory;
        var smartFilters = _cachedParametersByCategory
            .Values.SelectMany(x => x).ToList();
        _allAvailableFilters.AddRange(smartFilters.OrderBy(x => x.Name));
    }
    public List<IFilterBy<Element, Parameter, object?>> Get() {
        // Returns a new list, so callers can add or remove items without touching the cached list.
        return [.. AllAvailableFilters!];
    }
    public Maybe<IFilterBy<Element, Parameter, object?>> Get(string id) {
        // Takes the first filter whose Guid equals id; when nothing matches, the result is None.
        var type = AllAvailableFilters?.Find(x => x.Guid == id.ToString());
        if(type != null) {
            return Maybe<IFilterBy<Element, Parameter, object?>>.Some(type);
        } else {
            return Maybe<IFilterBy<Element, Parameter, object?>>.None();
        }
    }
    public List<IFilterBy<Element, Parameter, object?>> GetForCatagory(int categoryId){
        // TryGetValue leaves cachedByCategory null for an unknown category, so the result is then
        // just the three built-ins.
        _parametersProvider.CachedParametersByCategory.TryGetValue(categoryId, out var cachedByCategory);
        cachedByCategory ??= [];
        return _builtInFilters.Concat(cachedByCategory).ToList();
    }
    public Dictionary<int, List<IFilterBy<Element, Parameter, object?>>> GetCachedParametersByCategory() {
        return _parametersProvider.CachedParametersByCategory;
    }
}
