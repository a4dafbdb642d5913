/*
 * Builds one dimension group record for a configuration, saves it through the group repository,
 * then writes the group's id onto each new dimension and, when asked, onto some of the measured
 * elements. The constructor fixes the configuration id and name that go into every group this
 * instance saves. SaveDimensions runs in a fixed order: it reads the dimensions once, saves the
 * group, then stamps the group id string on each owner element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Implementations.Elements;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.DataAccess.DimensionRepositories;
using EvmeVik.Revit.FramingDimensioning.DataAccess.EntityRepository;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager
{
    /// <summary>
    /// Keeps new dimensions as one group of the configuration on the view, and the group's id on
    /// each dimension (and, when asked, on each measured element of the open model), so a picked
    /// dimension or element leads back to its group.
    /// </summary>
    public class DimensionPersister
    {
        /// <summary>
        /// Copied with the name into every group saved by this instance.
        /// </summary>
        private readonly Guid _configId;
        private readonly string _configName;
        private readonly DimensionGroupEntityRepository _repository;

        public DimensionPersister(Guid configId, string configName, DimensionGroupEntityRepository repository)
        {
            _configId = configId;
            _configName = configName;
            _repository = repository;
        }

        public DimensionPersister(MeasureConfiguration configuration, DimensionGroupEntityRepository repository)
            : this(configuration.ID, configuration.Name, repository)
        {
        }

        /// <summary>
        /// Saves the dimensions alone: no measured elements are recorded and only the dimensions
        /// receive the group id.
        /// </summary>
        public Guid SaveDimensions(IEnumerable<Dimension> dimensions) =>
            SaveDimensions(dimensions, Enumerable.Empty<ElementInDocument>(), false);

        public Guid SaveDimensions(IEnumerable<Dimension> dimensions, IEnumerable<ElementInDocument> measuredElements, bool saveWithElements)
        {
            // Read into a list once, so the group's id list and the owner loop below use the same
            // dimensions.
            List<Dimension> created = dimensions.ToList();
            var group = new DimensionGroup
            {
                ConfigID = _configId,
                ConfigName = _configName,
                ElementIds = created.Select(d => d.Id.IntegerValue).ToList(),
                MeasuredElements = measuredElements.ToList(),
            };
            _repository.Save(group);
            IEnumerable<Element> owners = created;
            // The created.Any() check guards First(): with no dimensions there is no document to
            // look elements up in, so measured elements are not stamped even when saveWithElements
            // is true.
            if (saveWithElements && created.Any())
            {
                Document document = created.First().Document;
                // Only measured elements whose DocumentPath is null or empty are looked up, by
                // integer id, in the first dimension's document; ids that resolve to no element
                // are dropped.
                owners = owners.Concat(group.MeasuredElements.Where(e => string.IsNullOrEmpty(e.DocumentPath))
                    .Select(e => document.GetElement(new ElementId(e.Id))).Where(e => e != null));
            }
            // Each owner gets its own EntityRepository over that element, storing the group id as
            // a string that is read back with Guid.Parse.
            foreach (Element owner in owners)
                new EntityRepository<string>(new ElementProvider<Element>(owner), Guid.Parse).Save(group.ID.ToString());
            // This id matches the dimensionGroupId that the tag and text note persisters store as
            // ParentID.
            return group.ID;
        }
    }
}
