/*
 * Deletes or rebuilds saved dimension groups. PickedGroups turns the ids from the id repository
 * into distinct existing groups. Delete removes each of them with DeleteGroup, while the Update
 * methods and UpdateAll pass each group with a configuration to Remake. Remake reloads the group's
 * elements from the open model, deletes the old group, measures the elements again, and saves the
 * new dimensions, text notes and tags under the new group id. Each remake writes to the same
 * group, text note and tag repositories it reads from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.Common.Messaging;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using EvmeVik.Revit.FramingDimensioning.DataAccess.DimensionRepositories;
using EvmeVik.Revit.FramingDimensioning.DataAccess.EntityRepository;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager
{
    /// <summary>
    /// Deletes or remakes the dimension groups a picked dimension or element belongs to (the ids
    /// the id repository reads from it), or every group of the view. A group goes together with
    /// the text note and tag groups that point at it.
    /// </summary>
    public class DimensionManager
    {
        private readonly EntityRepository<string> _idRepository;
        private readonly DimensionGroupEntityRepository _dimensionGroupRepository;
        private readonly TextNotesGroupEntityRepository _textNoteRepository;
        private readonly TagEntityRepository _tagRepository;
        private readonly IMessenger _messenger;

        public DimensionManager(EntityRepository<string> idRepository, DimensionGroupEntityRepository dimensionGroupRepository,
            TextNotesGroupEntityRepository textNoteRepository, TagEntityRepository tagRepository, IMessenger messenger)
        {
            _idRepository = idRepository;
            _dimensionGroupRepository = dimensionGroupRepository;
            _textNoteRepository = textNoteRepository;
            _tagRepository = tagRepository;
            _messenger = messenger;
        }

        public void Delete()
        {
            foreach (DimensionGroup group in PickedGroups())
                DeleteGroup(group.ID);
        }

        /// <summary>
        /// Remakes each picked group with its own configuration, found by name in the repository;
        /// a group whose configuration is gone is left as it is, with a message.
        /// </summary>
        public void Update(ConfigurationFileRepository<MeasureConfiguration> configFileRepository, ElementMeasurerGeneric elementMeasurer,
            ElementMeasureBuilderByConfigurationFactory elementMeasureBuilderFactory, SmartDimensionsAvailableParametersProvider parameterProvider)
        {
            // A group with no configuration name is looked up under an empty name. A configuration
            // that is not found reaches Remake as null and is reported there.
            foreach (DimensionGroup group in PickedGroups())
                Remake(group, configFileRepository.Get(group.ConfigName ?? "").Value, elementMeasurer, elementMeasureBuilderFactory, parameterProvider);
        }

        /// <summary>
        /// Remakes each picked group with the configuration given.
        /// </summary>
        public void Update(MeasureConfiguration configuration, ElementMeasurerGeneric elementMeasurer,
            ElementMeasureBuilderByConfigurationFactory elementMeasureBuilderFactory, SmartDimensionsAvailableParametersProvider parameterProvider)
        {
            foreach (DimensionGroup group in PickedGroups())
                Remake(group, configuration, elementMeasurer, elementMeasureBuilderFactory, parameterProvider);
        }

        public void UpdateAll(ConfigurationFileRepository<MeasureConfiguration> configFileRepository, ElementMeasurerGeneric elementMeasurer,
            ElementMeasureBuilderByConfigurationFactory elementMeasureBuilderFactory, SmartDimensionsAvailableParametersProvider parameterProvider)
        {
            // Every group the repository holds is remade, picked or not, each with its own
            // configuration.
            foreach (DimensionGroup group in _dimensionGroupRepository.Get())
                Remake(group, configFileRepository.Get(group.ConfigName ?? "").Value, elementMeasurer, elementMeasureBuilderFactory, parameterProvider);
        }

        /// <summary>
        /// Distinct makes a group picked through several of its ids be handled once. Ids with no
        /// group are dropped, and ToList runs the lookups before any group is changed.
        /// </summary>
        private IEnumerable<DimensionGroup> PickedGroups() =>
            _idRepository.Get().Distinct().Select(id => _dimensionGroupRepository.Get(id).Value).Where(g => g != null).ToList();

        /// <summary>
        /// Child text note and tag groups are found by scanning all of them for this parent id.
        /// </summary>
        private void DeleteGroup(Guid id)
        {
            _dimensionGroupRepository.Delete(id);
            foreach (DimensionGroup textNotes in _textNoteRepository.Get().Where(g => g.ParentID == id))
                _textNoteRepository.Delete(textNotes.ID);
            foreach (DimensionGroup tags in _tagRepository.Get().Where(g => g.ParentID == id))
                _tagRepository.Delete(tags.ID);
        }

        /// <summary>
        /// The group's elements of the open model still there are measured anew, and the old group
        /// is replaced by the new one.
        /// </summary>
        private void Remake(DimensionGroup group, MeasureConfiguration configuration, ElementMeasurerGeneric elementMeasurer,
            ElementMeasureBuilderByConfigurationFactory elementMeasureBuilderFactory, SmartDimensionsAvailableParametersProvider parameterProvider)
        {
            // Returning before DeleteGroup leaves the group and its children untouched.
            if (configuration == null)
            {
                _messenger.ShowMessage(Ac.Mui.Localization.GetString("messageConfigNotFound"), Ac.Mui.Localization.GetString("captionNotFound"));
                return;
            }
            Document document = elementMeasurer.DocumentProvider.Provide();
            // Only elements of the open document (empty DocumentPath) that still exist are kept.
            // Of three measured elements, one in a link and one since deleted, just one is
            // measured again.
            List<ElementOrLinkedElement> elements = group.MeasuredElements.Where(e => string.IsNullOrEmpty(e.DocumentPath))
                .Select(e => document.GetElement(new ElementId(e.Id))).Where(e => e != null)
                .Select(e => new ElementOrLinkedElement(e, document)).ToList();
            // The old group, its text notes and its tags are removed before the new dimensions are
            // created.
            DeleteGroup(group.ID);
            // The rule picker comes from the configuration and the measurement manager from its
            // settings. Text notes and tags come back through the out parameters.
            IList<Dimension> dimensions = elementMeasurer.MeasureElements(elements, elementMeasureBuilderFactory.Create(configuration),
                new MeasurementManagerFactoryByConfig(elementMeasurer.ViewProvider).Create(configuration.Settings), parameterProvider,
                out IList<TextNote> textNotes, out IList<IndependentTag> tags, true, true, true,
                configuration.Settings.TotalMeasureDetails.MoveOutIntersectedDimensionText);
            List<ElementInDocument> measured = elements.Select(e => e.GetElementAndDocument()).ToList();
            // SaveDimensions returns the new group's id, which is also handed to the text note and
            // tag persisters.
            Guid id = new DimensionPersister(configuration, _dimensionGroupRepository).SaveDimensions(dimensions, measured, true);
            new TextNotesPersister(configuration, _textNoteRepository).Save(textNotes, measured, true, id);
            // Text notes are saved even when there are none; tags are saved only when some were
            // made.
            if (tags.Any())
                new TagsPersister(configuration, _tagRepository).Save(tags, id);
        }
    }
}
