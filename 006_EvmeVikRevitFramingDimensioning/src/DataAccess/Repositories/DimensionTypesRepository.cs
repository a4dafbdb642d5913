using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.Model;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// The dimension types of the document, by name, each known by its unique id.
    /// </summary>
    public class DimensionTypesRepository : IDimensionTypesRepository
    {
        private readonly IProvider<Document> _documentProvider;

        public DimensionTypesRepository(IProvider<Document> documentProvider)
        {
            _documentProvider = documentProvider;
        }

        public List<DisplayModel> Get() =>
            DimensionTypes().Select(t => new DisplayModel(t.UniqueId, t.Name)).OrderBy(m => m.Name).ToList();

        public Maybe<DisplayModel> Get(string id)
        {
            DimensionType type = DimensionTypes().FirstOrDefault(t => t.UniqueId == id);
            return type == null ? Maybe<DisplayModel>.None() : Maybe<DisplayModel>.Some(new DisplayModel(type.UniqueId, type.Name));
        }

        /// <summary>
        /// The type with the id, or else the first type of the document (null when there is none).
        /// </summary>
        public DimensionType GetDimensionType(string id) =>
            DimensionTypes().FirstOrDefault(t => t.UniqueId == id) ?? DimensionTypes().FirstOrDefault();

        private IEnumerable<DimensionType> DimensionTypes() =>
            new FilteredElementCollector(_documentProvider.Provide()).OfClass(typeof(DimensionType)).Cast<DimensionType>();
    }
}
