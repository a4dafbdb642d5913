/*
 * A measure configuration factory that reuses the default one as is: both constructors pass their
 * argument, a Revit document or a rule-name provider, straight to the base, and Create returns
 * whatever the base builds for the name.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories
{
    public class OnlyPointBasedRulesMeasureConfigurationFactory : DefaultMeasureConfigurationFactory
    {
        public OnlyPointBasedRulesMeasureConfigurationFactory(
            Document document) : base(document)
        {
        }

        public OnlyPointBasedRulesMeasureConfigurationFactory(
            IValueProvider<MeasureRule, string> measureRuleNameProvider) : base(measureRuleNameProvider)
        {
        }

        public override MeasureConfiguration Create(string name)
        {
            var result = base.Create(name);

            return result;
        }
    }
}
