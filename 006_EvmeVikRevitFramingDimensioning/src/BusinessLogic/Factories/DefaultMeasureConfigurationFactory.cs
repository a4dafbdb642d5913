/*
 * Builds a starting MeasureConfiguration under a given name. For each category in
 * SmartDimensionsFamilyInstaceCategories, in array order, Create makes a MeasureRule, switches on
 * both horizontal and vertical measuring in every details entry the new rule holds, names it and
 * adds it. A rebar rule from GetRebarRule is appended last. The static helpers can also be called
 * on their own to build the rebar rule and its view types.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories
{
    /// <summary>
    /// A new configuration: one rule per family-instance category the smart dimensions measure,
    /// each dimensioning width and height in every view, and a rebar rule.
    /// </summary>
    public class DefaultMeasureConfigurationFactory : IFactory<MeasureConfiguration, string>
    {
        /// <summary>
        /// The order here is the order of the category rules in a created configuration.
        /// </summary>
        public static readonly BuiltInCategory[] SmartDimensionsFamilyInstaceCategories =
        {
            BuiltInCategory.OST_StructuralFraming,
            BuiltInCategory.OST_StructuralColumns,
            BuiltInCategory.OST_GenericModel,
            BuiltInCategory.OST_Windows,
            BuiltInCategory.OST_Doors,
        };

        private readonly IValueProvider<MeasureRule, string> _measureRuleNameProvider;

        /// <summary>
        /// Leaves the name provider null, so Create names each rule from its category.
        /// </summary>
        public DefaultMeasureConfigurationFactory(Document document)
        {
        }

        public DefaultMeasureConfigurationFactory(IValueProvider<MeasureRule, string> measureRuleNameProvider)
        {
            _measureRuleNameProvider = measureRuleNameProvider;
        }

        public virtual MeasureConfiguration Create(string name)
        {
            var configuration = new MeasureConfiguration { Name = name };
            foreach (BuiltInCategory category in SmartDimensionsFamilyInstaceCategories)
            {
                var rule = new MeasureRule { Category = (int)category };
                // Only entries the new rule already holds are changed; none are added here.
                foreach (MeasureDetails details in rule.MeasureDetails)
                {
                    details.HorizontalDetails.Measure = true;
                    details.VerticalDetails.Measure = true;
                }
                // Without a provider, or when it returns null, the name is the enum name without
                // its prefix: OST_StructuralFraming gives StructuralFraming.
                rule.Name = _measureRuleNameProvider?.Provide(rule) ?? category.ToString().Replace("OST_", "");
                configuration.Rules.Add(rule);
            }
            // The rebar rule goes after the five category rules and covers vertical, horizontal
            // and section views.
            configuration.Rules.Add(GetRebarRule(GetRebarAvailableViews()));
            return configuration;
        }

        public static IEnumerable<ElementViewType> GetRebarAvailableViews() =>
            new[] { ElementViewType.Vertical, ElementViewType.Horizontal, ElementViewType.Section };

        public static RebarMeasureRule GetRebarRule(IEnumerable<ElementViewType> availableViews) =>
            new RebarMeasureRule(availableViews) { Category = (int)BuiltInCategory.OST_Rebar, Name = "Rebar" };

        /// <summary>
        /// The category whose parameters a rule offers: its own, or structural framing for a rule
        /// of no single category.
        /// </summary>
        public static int GetCategoryForParametersWhenCategoryInvalid(MeasureRule rule) =>
            rule.Category == -1 ? (int)BuiltInCategory.OST_StructuralFraming : rule.Category;
    }
}
