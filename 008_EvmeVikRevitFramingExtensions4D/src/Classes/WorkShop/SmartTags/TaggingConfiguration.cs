using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Config;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// A named smart tagging setup: the tagging rules, found by its ID from the view settings.
    /// </summary>
    public class TaggingConfiguration : IConfiguration
    {
        /// <summary>
        /// The element categories a new setup has a rule for (structural framing, parts, walls,
        /// windows, doors, MEP curves and fittings, foundations, floors, rooms, assemblies, stairs,
        /// rebar), and the groups of the rules by group.
        /// </summary>
        private static readonly int[] DefaultCategories =
        {
            -2001320, -2000269, -2000011, -2000014, -2000023, -2008000, -2008044, -2008130, -2008132,
            -2008010, -2008049, -2008128, -2008126, -2001300, -2000032, -2000160, -2000267, -2000120, -2009000
        };

        private static readonly int[] DefaultGroups = { 1, 2, 3, 4, 6 };

        public Guid ID { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public List<TaggingRule> TaggingRules { get; set; } = new List<TaggingRule>();

        /// <summary>
        /// A setup with one rule per default group and category, each tagging in vertical,
        /// horizontal and section views with no tag family chosen.
        /// </summary>
        public static TaggingConfiguration CreateDefault(string name)
        {
            var viewTypes = new[] { ElementViewType.Vertical, ElementViewType.Horizontal, ElementViewType.Section };
            var config = new TaggingConfiguration { Name = name };
            config.TaggingRules.AddRange(DefaultGroups.Select(g => new TaggingRule(viewTypes, -1, g)));
            config.TaggingRules.AddRange(DefaultCategories.Select(c => new TaggingRule(viewTypes, c)));
            return config;
        }
    }
}
