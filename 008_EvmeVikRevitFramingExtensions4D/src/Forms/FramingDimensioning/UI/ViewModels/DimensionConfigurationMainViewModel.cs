/*
 * Hosts the configuration view model for one element measure rule. Construction loads the rule
 * from the provider into it. Save stamps the rule with the name given at construction and writes
 * it to the repository. DocHolder is only stored here for others to set and read.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.WPFStyles.Base;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// The configuration of dimensioning one element: the element measure rule, read from its
    /// repository (or the default one) and saved under its name.
    /// </summary>
    public class DimensionConfigurationMainViewModel : BindableBase
    {
        private readonly ISaveRepository<ElementMeasureRule> _repository;
        /// <summary>
        /// The name every saved rule gets, whatever name it was loaded with.
        /// </summary>
        private readonly string _ruleName;

        public DimensionConfigurationMainViewModel(DimensionConfigurationViewModel configurationViewModel,
            ISaveRepository<ElementMeasureRule> repository, IProvider<ElementMeasureRule> ruleProvider,
            IEventAggregator eventAggregator, string ruleName)
        {
            _repository = repository;
            _ruleName = ruleName;
            ConfigurationViewModel = configurationViewModel;
            // The provider is called only once, here; Save writes whatever
            // ConfigurationViewModel.Rule holds at that time.
            ConfigurationViewModel.ChangeRule(ruleProvider.Provide());
            SaveCommand = new RelayCommand(_ => Save());
        }

        public DimensionConfigurationViewModel ConfigurationViewModel { get; }

        public DocumentContainer DocHolder { get; set; }

        public RelayCommand SaveCommand { get; }

        public void Save()
        {
            // Set just before saving, so a name changed on screen is replaced by the given name.
            ConfigurationViewModel.Rule.Name = _ruleName;
            _repository.Save(ConfigurationViewModel.Rule);
        }
    }
}
