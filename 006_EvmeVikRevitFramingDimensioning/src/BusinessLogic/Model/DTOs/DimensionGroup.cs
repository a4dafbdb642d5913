using System;
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs
{
    /// <summary>
    /// The dimensions (or text notes, or tags) created together by one configuration, and the
    /// elements they measure, so they can be updated or deleted as one. Text note and tag groups
    /// point at their dimension group by ParentID.
    /// </summary>
    public class DimensionGroup
    {
        public Guid ID { get; set; } = Guid.NewGuid();

        public Guid ParentID { get; set; }

        public Guid ConfigID { get; set; }

        public string ConfigName { get; set; }

        public List<int> ElementIds { get; set; } = new List<int>();

        public List<ElementInDocument> MeasuredElements { get; set; } = new List<ElementInDocument>();
    }
}
