/*
 * Saves text note ids as one group, linked to a dimension group through ParentID and marked with
 * the configuration's id and name. When saveWithElements is false, the measured elements are
 * replaced by an empty list, so the stored MeasuredElements is never the caller's sequence in that
 * case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.DataAccess.DimensionRepositories;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager
{
    /// <summary>
    /// Keeps the text notes written with a dimension group as a group pointing at it.
    /// </summary>
    public class TextNotesPersister
    {
        private readonly MeasureConfiguration _configuration;
        private readonly TextNotesGroupEntityRepository _repository;

        public TextNotesPersister(MeasureConfiguration configuration, TextNotesGroupEntityRepository repository)
        {
            _configuration = configuration;
            _repository = repository;
        }

        /// <summary>
        /// Unlike DimensionPersister, nothing is written onto the notes or the measured elements;
        /// only the repository record is saved.
        /// </summary>
        public void Save(IEnumerable<TextNote> textNotes, IEnumerable<ElementInDocument> measuredElements, bool saveWithElements, Guid dimensionGroupId)
        {
            _repository.Save(new DimensionGroup
            {
                ParentID = dimensionGroupId,
                ConfigID = _configuration.ID,
                ConfigName = _configuration.Name,
                ElementIds = textNotes.Select(t => t.Id.IntegerValue).ToList(),
                MeasuredElements = saveWithElements ? measuredElements.ToList() : new List<ElementInDocument>(),
            });
        }
    }
}
