/*
 * Loads the element measure rule stored under the default rule name, and falls back to a fresh
 * default rule when the repository has none.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    public class ElementMeasureRuleByConfigProvider : IProvider<ElementMeasureRule>
    {
        private readonly IGetRepositoryWithMaybe<ElementMeasureRule> _repository;
        private readonly string _ruleName;
        public ElementMeasureRuleByConfigProvider(IGetRepositoryWithMaybe<ElementMeasureRule> repository)
        {
            _repository = repository;
            // The name is fixed at construction from a default instance, so every Provide call
            // looks up the same key.
            _ruleName = new ElementMeasureRule().Name;
        }
        public ElementMeasureRule Provide()
        {
            var rule = _repository.Get(_ruleName);
            if (!rule.HasValue)
            {
                return new ElementMeasureRule();
            }
            return rule.Value;
        }
    }
}
