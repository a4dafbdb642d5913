/*
 * Saves the ids of placed tags as one group under the configuration's id and name, with ParentID
 * set to the dimension group they belong to. Nothing is written onto the tags themselves; only the
 * repository record is saved.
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
    /// Keeps the tags placed with a dimension group as a group pointing at it.
    /// </summary>
    public class TagsPersister
    {
        private readonly MeasureConfiguration _configuration;
        private readonly TagEntityRepository _repository;

        public TagsPersister(MeasureConfiguration configuration, TagEntityRepository repository)
        {
            _configuration = configuration;
            _repository = repository;
        }

        public void Save(IEnumerable<IndependentTag> tags, Guid dimensionGroupId)
        {
            // Unlike the text note group, this group records no measured elements; its ElementIds
            // are the tags' integer ids in enumeration order.
            _repository.Save(new DimensionGroup
            {
                ParentID = dimensionGroupId,
                ConfigID = _configuration.ID,
                ConfigName = _configuration.Name,
                ElementIds = tags.Select(t => t.Id.IntegerValue).ToList(),
            });
        }
    }
}
