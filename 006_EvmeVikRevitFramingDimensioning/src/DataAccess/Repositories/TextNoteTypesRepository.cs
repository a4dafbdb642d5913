using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.Model;
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// The text note types of the document, by name, each known by its unique id.
    /// </summary>
    public class TextNoteTypesRepository : IGetRepositoryWithMaybe<DisplayModel>
    {
        private readonly Document _document;

        public TextNoteTypesRepository(Document document)
        {
            _document = document;
        }

        public List<DisplayModel> Get() =>
            TextNoteTypes().Select(t => new DisplayModel(t.UniqueId, t.Name)).OrderBy(m => m.Name).ToList();

        public Maybe<DisplayModel> Get(string id)
        {
            TextNoteType type = TextNoteTypes().FirstOrDefault(t => t.UniqueId == id);
            return type == null ? Maybe<DisplayModel>.None() : Maybe<DisplayModel>.Some(new DisplayModel(type.UniqueId, type.Name));
        }

        private IEnumerable<TextNoteType> TextNoteTypes() =>
            new FilteredElementCollector(_document).OfClass(typeof(TextNoteType)).Cast<TextNoteType>();
    }
}
