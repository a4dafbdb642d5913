/*
 * Re-resolves every dimension, text-note and tag type reference stored in a measure configuration
 * against the types available in a Revit document. Three repositories are built lazily from the
 * constructor's document, each wrapped in a CachedGetRepository keyed by model Id, and they are
 * reused across Refresh calls. Refresh fetches each repository's full list once. It then replaces
 * each stored DisplayModel in the settings and in every rule through LoadDimensionDisplayModels:
 * match by Id, else by Name, else take the first available type. Any exception ends the refresh
 * silently and keeps the replacements already made.
 */
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.Model;
using EvmeVik.Common.ValueProviders.Implementations;

using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.WorkshopDrawings.TextNote;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class MeasureConfigurationRefreshDimensionTypesHelper
    {
        /// <summary>
        /// All three repositories read from this document, which is fixed at construction.
        /// </summary>
        private readonly Document _doc;
        /// <summary>
        /// Backing fields stay null until the matching property is first read.
        /// </summary>
        private IGetRepositoryWithMaybe<DisplayModel> _dimensionRepository;
        private IGetRepositoryWithMaybe<DisplayModel> _textNotesRepository;
        private IGetRepositoryWithMaybe<DisplayModel> _tagsRepository;
        public MeasureConfigurationRefreshDimensionTypesHelper(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Creates the cached dimension-type repository on first access. Later reads return the
        /// same instance for the helper's lifetime.
        /// </summary>
        private IGetRepositoryWithMaybe<DisplayModel> DimensionRepository
        {
            get
            {
                if (_dimensionRepository == null)
                {
                    _dimensionRepository = new CachedGetRepository<DisplayModel>(
                        new DimensionTypesRepository(new QuickProvider<Document>(_doc)),
                        m => m.Id);
                }

                return _dimensionRepository;
            }
        }

        /// <summary>
        /// Same lazy pattern as above, except that TextNoteTypesRepository takes the document
        /// directly instead of through a QuickProvider.
        /// </summary>
        private IGetRepositoryWithMaybe<DisplayModel> TextNotesRepository
        {
            get
            {
                if (_textNotesRepository == null)
                {
                    _textNotesRepository = new CachedGetRepository<DisplayModel>(
                        new TextNoteTypesRepository(_doc),
                        m => m.Id);
                }

                return _textNotesRepository;
            }
        }

        /// <summary>
        /// Tag types use the same lazy pattern. The result is only used for the TagType fields
        /// resolved in Refresh.
        /// </summary>
        private IGetRepositoryWithMaybe<DisplayModel> TagsRepository
        {
            get
            {
                if (_tagsRepository == null)
                {
                    _tagsRepository = new CachedGetRepository<DisplayModel>(
                        new TagTypesRepository( new QuickProvider<Document>(_doc)),
                        m => m.Id);
                }

                return _tagsRepository;
            }
        }

        public void Refresh(MeasureConfiguration configuration, Document doc)
        {
            try
            {
                var dimensionRepo = DimensionRepository;
                var textNotesRepo = TextNotesRepository;
                var tagRepository = TagsRepository;

                // Each full list is fetched once and passed as the fallback collection to every
                // lookup below, instead of querying again for each reference.
                var dimensionModels = dimensionRepo.Get();
                var textNotesModels = textNotesRepo.Get();
                var tagsModels = tagRepository.Get();

                configuration.Settings.TotalMeasureDetails.VerticalDimensionType =
                    LoadDimensionDisplayModels(dimensionRepo, dimensionModels, configuration.Settings.TotalMeasureDetails.VerticalDimensionType);
                configuration.Settings.TotalMeasureDetails.HorizontalDimensionType =
                    LoadDimensionDisplayModels(dimensionRepo, dimensionModels, configuration.Settings.TotalMeasureDetails.HorizontalDimensionType);
                configuration.Settings.TotalMeasureDetails.DiagonalDimensionType =
                    LoadDimensionDisplayModels(dimensionRepo, dimensionModels, configuration.Settings.TotalMeasureDetails.DiagonalDimensionType);


                // Each rule needs non-null CommonDetails, GeneralTextNoteSettings, MeasureDetails
                // and MeasureNearDetails. A null one throws, and the catch leaves the remaining
                // rules unresolved.
                foreach (var rule in configuration.GetRules())
                {
                    rule.CommonDetails.DimensionType = LoadDimensionDisplayModels(dimensionRepo, dimensionModels, rule.CommonDetails.DimensionType);

                    // The text-note type must be resolved against the text-note repository and
                    // list. A dimension list here would only match by Name or fall back to its
                    // first entry.
                    rule.GeneralTextNoteSettings.TextNoteSettings.TextNoteType = LoadDimensionDisplayModels(
                        textNotesRepo,
                        textNotesModels,
                        rule.GeneralTextNoteSettings.TextNoteSettings.TextNoteType);

                    foreach (var details in rule.MeasureDetails)
                    {
                        details.HorizontalDetails.DimensionType = LoadDimensionDisplayModels(dimensionRepo, dimensionModels, details.HorizontalDetails.DimensionType);
                        details.LengthDetails.DimensionType = LoadDimensionDisplayModels(dimensionRepo, dimensionModels, details.LengthDetails.DimensionType);
                        details.VerticalDetails.DimensionType = LoadDimensionDisplayModels(dimensionRepo, dimensionModels, details.VerticalDetails.DimensionType);
                        // Tag types resolve against the tag repository and tag list, not the
                        // dimension ones.
                        details.TagType = LoadDimensionDisplayModels(tagRepository, tagsModels, details.TagType);
                    }

                    rule.MeasureNearDetails.HorizontalDetails.DimensionType = LoadDimensionDisplayModels(dimensionRepo, dimensionModels, rule.MeasureNearDetails.HorizontalDetails.DimensionType);
                    rule.MeasureNearDetails.VerticalDetails.DimensionType = LoadDimensionDisplayModels(dimensionRepo, dimensionModels, rule.MeasureNearDetails.VerticalDetails.DimensionType);
                    rule.MeasureNearDetails.TagType = LoadDimensionDisplayModels(tagRepository, tagsModels, rule.MeasureNearDetails.TagType);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Finds the document's version of a stored type. For example, with a stored model of Id 12
        /// and Name "Linear", the repository's model with Id 12 is returned if present. Otherwise
        /// the first listed model named exactly "Linear" is returned, otherwise the first model in
        /// the list. An empty list gives null, which is then stored. A null model throws here and
        /// ends Refresh.
        /// </summary>
        private static DisplayModel LoadDimensionDisplayModels(
            IGetRepositoryWithMaybe<DisplayModel> repository,
            IEnumerable<DisplayModel> backupCollection,
            DisplayModel model)
        {
            var maybeModel = repository.Get(model.Id);
            if (maybeModel.HasValue)
            {
                return maybeModel.Value;
            }

            // The Name comparison is exact and case-sensitive. The second FirstOrDefault keeps a
            // reference pointing at some existing type even when neither Id nor Name matches.
            return backupCollection.FirstOrDefault(d => d.Name == model.Name) ?? backupCollection.FirstOrDefault();
        }
    }
}
