using System;
using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Config;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// A named smart tagging setup: the tagging rules, found by its ID from the view settings.
    /// </summary>
    public class TaggingConfiguration : IConfiguration
    {
        public Guid ID { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public List<TaggingRule> TaggingRules { get; set; } = new List<TaggingRule>();
    }
}
