/*
 * Builds, once per instance, a cache that maps each supported model category id to the parameter
 * filters available for elements of that category. The first read of CachedParametersByCategory
 * runs Init. Init lists the document's model categories minus an exclusion list and collects
 * filters for each category separately through AvailableFiltersByParamInfoFromCategoriesProvider.
 * It then sorts each list by name and drops the empty filter. Lookups by category read this cache,
 * while the list-wide Get and Get by id return nothing. The static Create overloads construct an
 * instance from a document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.Filtering.Implementations.FiltersBy;
using EvmeVik.Common.Filtering.Implementations.Filters;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.ValueProviders.Implementations;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.CommonControls.Filtering.Implementations.FiltersBy;
using EvmeVik.ElementExtentions;
using EvmeVik.BimCore.Filtering;
using EvmeVik.BimCore.Services.ElementFilterProviders;
using EvmeVik.BimCore.Services.Parameters;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Providers;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;
using EvmeVik.Revit.FramingDimensioning.Common.Providers.ParameterProviders;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;

/// <summary>
/// Дает доступ ко всем возможным свойствам элементов документа revit, доступных для выбранной категории
/// </summary>
public class SmartDimensionsAvailableParametersProvider : ISmartDimensionsAvailableParameterFilters {
    /// <summary>
    /// Null until the first read of CachedParametersByCategory; keys are BuiltInCategory values
    /// cast to int.
    /// </summary>
    private Dictionary<int, List<IFilterBy<Element, Parameter, object?>>>? _cachedParametersByCategory;
    
    private Document _doc;
    public Dictionary<int, List<IFilterBy<Element, Parameter, object?>>> CachedParametersByCategory {
        get {
            // Init assigns an empty dictionary before any other work, so even when collection
            // fails the cache becomes non-null (possibly partial) and Init is not run again.
            if (_cachedParametersByCategory == null) {
                Init();
            }
            return _cachedParametersByCategory!;
        }
    }
    public SmartDimensionsAvailableParametersProvider(Document doc, ISharedParameterProvider sharedParameterProvider) {
        _doc = doc;
    }

    private void Init() {
        try {
            _cachedParametersByCategory = [];
            // One document container is created per Init and shared by all per-category
            // collections.
            var docH = new DocumentContainer(new UIApplication(_doc.Application));
            foreach (var bic in GetSmartDimensionsSupportedCategories()) {
                var collectInstanceParameters = true;
                // Each category is collected through its own one-element list, so a filter for a
                // parameter found in several categories ends up in each of those lists.
                _cachedParametersByCategory[(int)bic] = CollectFrameElementAvailableFilters(docH,
                    [bic],
                    collectInstanceParameters);
            }
        } catch { }

        try {
            // The name of a fresh empty filter serves as the removal marker, so matching is by
            // name, not by instance.
            var emptyNmae = new EmptyFilterBy<Element, Parameter>().Name;
            // Keys are copied with ToList so the loop can reassign dictionary entries while
            // iterating.
            foreach(var key in _cachedParametersByCategory.Keys.ToList()) {
                _cachedParametersByCategory[key] = _cachedParametersByCategory[key]
                    .OrderBy(x => x.Name)
                    .ToList();
                // Removing after sorting keeps the order, so every cached list is name-sorted
                // without the empty choice; AvailableParameterFiltersRepository puts the empty
                // filter back in front as a built-in.
                _cachedParametersByCategory[key].RemoveAll(x => x.Name == emptyNmae);
            }
        } catch { }
    }


    public static SmartDimensionsAvailableParametersProvider Create(Document doc) {
        // Convenience overload that builds a document-based shared-parameter provider for the same
        // document.
        return Create(doc, new DocumentSharedParameterProvider(new QuickProvider<Document>(doc)));
    }

    public static SmartDimensionsAvailableParametersProvider Create(Document doc, ISharedParameterProvider sharedParameterProvider) {
        return new SmartDimensionsAvailableParametersProvider(doc, sharedParameterProvider);
    }

    public List<IFilterBy<Element, Parameter, object?>> Get() {
        return [];
    }

    public Maybe<IFilterBy<Element, Parameter, object?>> Get(string id) {
        return Maybe<IFilterBy<Element, Parameter, object?>>.None();
    }

    public List<IFilterBy<Element, Parameter, object?>> GetForCatagory(int categoryId){
        // Reading CachedParametersByCategory runs Init on first use. An unknown category id gives
        // a new empty list, while a known one returns the cached list itself, so changes made by
        // the caller alter the cache.
        if(CachedParametersByCategory?.ContainsKey(categoryId) ?? false) {
            return CachedParametersByCategory[categoryId];
        }
        return [];
    }

    public static List<IFilterBy<Element, Parameter, object?>> CollectFrameElementAvailableFilters(
        DocumentContainer docH, List<BuiltInCategory> parametersOfElementCategories,
        bool collectInstanceParameters) {
        // Settings used for every category: CategoryNotTypeElementsFilterProvider(false) supplies
        // the collector filter, EmptyFilter is the extra element filter, and the final true keeps
        // shared parameters apart from instance parameters.
        var filtersProvider = new AvailableFiltersByParamInfoFromCategoriesProvider(docH,
            new CategoryNotTypeElementsFilterProvider(false), new EmptyFilter<Element>(),
            collectInstanceParameters,
            true
        );
        return filtersProvider.Provide(parametersOfElementCategories);
    }

    private IEnumerable<BuiltInCategory> GetSmartDimensionsSupportedCategories() {
        // Every model category the document reports, except those listed below; only the remaining
        // ones get an entry in the cache.
        return CategoryUtils.GetAllModelCategoriesApi(_doc)
            .Where(bic => bic != BuiltInCategory.OST_Materials
                          && bic != BuiltInCategory.OST_Sheets
                          && bic != BuiltInCategory.OST_Views
                          && bic != BuiltInCategory.OST_RvtLinks
                          && bic != BuiltInCategory.OST_Parking
                          && bic != BuiltInCategory.OST_Site
                          && bic != BuiltInCategory.OST_FurnitureSystems
                          && bic != BuiltInCategory.OST_TelephoneDevices
                          && bic != BuiltInCategory.OST_Wire
                          && bic != BuiltInCategory.OST_Topography
                          && bic != BuiltInCategory.OST_Assemblies
                          && bic != BuiltInCategory.OST_AreaRein
                          && bic != BuiltInCategory.OST_StructConnectionHoles
                          && bic != BuiltInCategory.OST_Roads
                          && bic != BuiltInCategory.OST_PathRein
                          && bic != BuiltInCategory.OST_FabricReinforcement
                          && bic != BuiltInCategory.OST_Parts
                          && bic != BuiltInCategory.OST_StructConnectionPlates
                          && bic != BuiltInCategory.OST_StructConnections
                          && bic != BuiltInCategory.OST_StructConnectionShearStuds
                          && bic != BuiltInCategory.OST_Coupler
                          && bic != BuiltInCategory.OST_StructConnectionWelds
                          && bic != BuiltInCategory.OST_Signage
                          && bic != BuiltInCategory.OST_Hardscape
                          && bic != BuiltInCategory.OST_NurseCallDevices
                          && bic != BuiltInCategory.OST_Areas
                          && bic != BuiltInCategory.OST_Mass
                          && bic != BuiltInCategory.OST_Planting
                          && bic != BuiltInCategory.OST_CommunicationDevices
                          && bic != BuiltInCategory.OST_MechanicalControlDevices
                          && bic != BuiltInCategory.OST_SheetCollections
                          && bic != BuiltInCategory.OST_DuctSystem
                          && bic != BuiltInCategory.OST_StairsRailing
                          && bic != BuiltInCategory.OST_DuctLinings
                          && bic != BuiltInCategory.OST_StructuralFramingSystem
                          && bic != BuiltInCategory.OST_MEPSpaces
                          && bic != BuiltInCategory.OST_StructConnectionWelds);
    }
}
