/*
 * Provides the rebar tag types of a document as display models for selection, with a none entry
 * always placed first. The id-to-model dictionary, keyed by element UniqueId, is built on first
 * use from the document the provider supplies and then kept. Types added to or removed from the
 * document after that are not seen by this instance.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.Model;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.BimCore.Filtering;
using EvmeVik.BimCore.Services.ElementFilterProviders;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories;


namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;

public class TagTypesRepository: IDimensionTypesRepository {
    private readonly IProvider<Document> _documentProvider;

    public TagTypesRepository(IProvider<Document> documentProvider) {
        _documentProvider = documentProvider;
    }

    /// <summary>
    /// Filled lazily by GetTagTypes; also holds the none model under its own id.
    /// </summary>
    IDictionary<string, DisplayModel> _tagTypeModels;

    public List<DisplayModel> Get() {
        var types = GetTagTypes().Values.OrderBy(x => x.Name).ToList();
        var none = DisplayModel.GetNone();
        // The none entry is taken out of the name-sorted list and reinserted at index 0, so it
        // leads whatever its name.
        types.RemoveAll(x => x.Id == none.Id);
        types.Insert(0, none);
        return types;
    }

    public Maybe<DisplayModel> Get(string id) {
        var idStr = id.ToString();
        return GetTagTypes().ContainsKey(idStr)
            ? Maybe<DisplayModel>.Some(GetTagTypes()[idStr]) 
            : Maybe<DisplayModel>.None();
    }

    private IDictionary<string, DisplayModel> GetTagTypes() {
        if (_tagTypeModels == null) {
            var doc = _documentProvider.Provide();
            _tagTypeModels = GetRebarTagTypes(doc).Select(d => new DisplayModel(d.UniqueId, d.Name)).ToDictionary(
                d => d.Id, d => d);
            var none = DisplayModel.GetNone();
            // Dictionary.Add throws if a tag type's UniqueId equals the none id.
            _tagTypeModels.Add(none.Id, none);
        }

        return _tagTypeModels;
    }

    public DimensionType GetTagType(string id) {
        var dimensionTypeGet = Get(id);
        DimensionType? result = null;
        // The element is fetched only when the id is found; otherwise, or if the element is not a
        // DimensionType, the code falls back to the first entry of Get, which is the none model.
        dimensionTypeGet.Do(d => result = _documentProvider.Provide().GetElement(d.Id) as DimensionType);
        return result ?? (DimensionType) _documentProvider.Provide().GetElement(Get().First().Id);
    }

    public static IEnumerable<Element> GetRebarTagTypes(Document doc) {
        // Only element types of the rebar tag category pass, through the WhereElementIsElementType
        // call below.
        var filter2 = new ElementMulticategoryFilter(new List<BuiltInCategory> { BuiltInCategory.OST_RebarTags });
        return new FilteredElementCollector(doc).WherePasses(filter2).WhereElementIsElementType();
    }
}
