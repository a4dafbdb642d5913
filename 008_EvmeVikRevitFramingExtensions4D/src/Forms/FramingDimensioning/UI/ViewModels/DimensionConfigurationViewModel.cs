using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.WPFStyles.Base;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// The element measure rule shown: its dimension type, chosen among the document's.
    /// </summary>
    public class DimensionConfigurationViewModel : BindableBase
    {
        private ElementMeasureRule _rule;

        public DimensionConfigurationViewModel(IEventAggregator eventAggregator, IDimensionTypesRepository dimensionTypesRepository,
            IDimensionTypesRepository tagTypesRepository)
        {
            DimensionTypes = dimensionTypesRepository.Get();
            TagTypes = tagTypesRepository.Get();
        }

        public List<DisplayModel> DimensionTypes { get; }

        public List<DisplayModel> TagTypes { get; }

        public ElementMeasureRule Rule
        {
            get => _rule;
            private set => SetProperty(ref _rule, value);
        }

        /// <summary>
        /// The rule's dimension type as the list holds it, so the combo box selects it.
        /// </summary>
        public DisplayModel DimensionType
        {
            get => DimensionTypes.FirstOrDefault(t => t.Equals(Rule?.DimensionType)) ?? Rule?.DimensionType;
            set
            {
                Rule.DimensionType = value;
                OnPropertyChanged();
            }
        }

        public void ChangeRule(ElementMeasureRule rule)
        {
            Rule = rule;
            OnPropertyChanged(nameof(DimensionType));
        }
    }
}
