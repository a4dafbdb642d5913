/*
 * Holds the shared, view-independent measure settings of the selected measure rule and the list of
 * common details across all rules. ChangeTotalMeasureDetails switches the selected rule in a fixed
 * order: it detaches the handler from the previous rule, pushes grouping and filtering
 * configuration into the child view models, and rebuilds the rebar and filter wrappers and
 * visibilities. It then stores the rule and reattaches the handler. While attached, a change to
 * the rule's MeasureDetails is republished as MeasureDetailsOrderChangeEvent. Configuration and
 * rule-order events rebuild AllCommonMeasureDetails, and the constructor loads enum sources and
 * dimension types once before subscribing.
 */
using Prism.Events;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Model;
using EvmeVik.ElementUtils;
using EvmeVik.Repository.Repositories.Interfaces;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Models;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    public class CommonMeasureDetailsViewModel : ViewModelBaseForDetails
    {
        /// <summary>
        /// Used both to subscribe to events in Initialize and to publish
        /// MeasureDetailsOrderChangeEvent from NotifyOrderChanged.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Read once at construction into DimensionTypes and passed again to
        /// LoadDimensionDisplayModels on every rule switch.
        /// </summary>
        private readonly IGetRepositoryWithMaybe<DisplayModel> _dimensionTypesRepository;
        private CommonMeasureDetailsWrapper _commonMeasureDetails;
        private MeasureRuleWrapper _measureRule;
        private IEnumerable<CommonMeasureDetailsDisplay> _allCommonMeasureDetails;
        private Visibility _frontBackFilterVisibility;

        #region Properties

        /// <summary>
        /// Default instances give the bindings an object before the first rule is loaded.
        /// </summary>
        public RevitStructuralMaterialWithNoneComboboxVm StructuralMaterialFilterVm { get; private set; } =
            new RevitStructuralMaterialWithNoneComboboxVm();
        public NestedElementsFilteringComboboxVm NestedElementsConfigVm { get; private set; } =
            new NestedElementsFilteringComboboxVm();

        /// <summary>
        /// Initialize must run after the repository and aggregator fields are set, because loading
        /// dimension types and subscribing to events both use them.
        /// </summary>
        public CommonMeasureDetailsViewModel(GroupingViewModel groupingViewModel, FilteringViewModel filteringViewModel,
            IGetRepositoryWithMaybe<DisplayModel> dimensionTypesRepository, IEventAggregator eventAggregator)
        {
            GroupingViewModel = groupingViewModel;
            FilteringViewModel = filteringViewModel;
            _dimensionTypesRepository = dimensionTypesRepository;
            _eventAggregator = eventAggregator;
            Initialize();
        }

        public MeasureRuleWrapper MeasureRule
        {
            get => _measureRule;
            set
            {
                _measureRule = value;
                OnPropertyChanged(nameof(MeasureRule));
            }
        }

        public CommonMeasureDetailsWrapper CommonMeasureDetails
        {
            get => _commonMeasureDetails;
            set
            {
                _commonMeasureDetails = value;
                OnPropertyChanged(nameof(CommonMeasureDetails));
            }
        }

        public IEnumerable<CommonMeasureDetailsDisplay> AllCommonMeasureDetails
        {
            get => _allCommonMeasureDetails;
            set
            {
                _allCommonMeasureDetails = value;
                OnPropertyChanged(nameof(AllCommonMeasureDetails));
            }
        }

        public IReadOnlyCollection<HorizontalDirection> TotalHorizontalSides { get; private set; }

        public IReadOnlyCollection<VerticalDirection> TotalVerticalSides { get; private set; }

        public IEnumerable<DisplayModel> DimensionTypes { get; private set; }

        public IEnumerable<IncludeElementsForMeasure> AvailableIncludes { get; private set; }

        public IEnumerable<MeasureFrontBackElements> AvailableFrontBackFilters { get; private set; }

        public GroupingViewModel GroupingViewModel { get; private set; }

        public FilteringViewModel FilteringViewModel { get; private set; }

        public RebarCommonMeasureSettingsWrapper RebarCommonMeasureSettingsVm { get; private set; }

        public RebarMeasureFiltersWrapper RebarMeasureFiltersVm { get; private set; }

        /// <summary>
        /// measureRule must not be null, since its members are read with no check. Old handlers are
        /// detached before anything changes, and new ones are attached only after MeasureRule is
        /// stored, so at most one rule is watched at a time.
        /// </summary>
        public void ChangeTotalMeasureDetails(MeasureRuleWrapper measureRule,
            IGetRepositoryWithCategoryAndId<DisplayModel> groupRepository,
            IGetRepositoryWithCategory<IFilterBy<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object>>
                availableParameterFiltersRepository)
        {
            // Null only before the first call, when there is no previous rule to detach from.
            if (MeasureRule != null)
                UnsubscribeHandlers(MeasureRule);

            var commonMeasureDetails = measureRule.CommonMeasureDetails;
            
            GroupingViewModel.ChangeGroupingConfig(commonMeasureDetails.GroupingConfig, groupRepository,
                measureRule.Category, MeasureDetailsViewModel.RemoveIsFrontInViewGroupingIfNotSectionView(ElementViewType.Vertical));

            // The category used for parameter filters comes from the factory helper applied to the
            // rule model, while grouping above uses measureRule.Category directly.
            FilteringViewModel.ChangeFilteringConfig(commonMeasureDetails.FilteringConfig,
                availableParameterFiltersRepository,
                commonMeasureDetails.Model.Filters,
                DefaultMeasureConfigurationFactory.GetCategoryForParametersWhenCategoryInvalid(measureRule.Model));

            // Rebar wrappers exist only for RebarMeasureRule; any other rule clears them to null,
            // and change notices are raised in both cases so bound sections refresh.
            if (measureRule.Model is RebarMeasureRule rebarRule)
            {
                this.RebarCommonMeasureSettingsVm = new RebarCommonMeasureSettingsWrapper(rebarRule.RebarCommonSettings);
                this.RebarMeasureFiltersVm = new RebarMeasureFiltersWrapper(rebarRule.Filters);
            }
            else
            {
                this.RebarCommonMeasureSettingsVm = null;
                this.RebarMeasureFiltersVm = null;
            }
            OnPropertyChanged(nameof(RebarCommonMeasureSettingsVm));
            OnPropertyChanged(nameof(RebarMeasureFiltersVm));

            // New instances replace the old ones and a property change notice is raised for these
            // properties, so bindings already attached pick up the new instances.
            this.StructuralMaterialFilterVm = new RevitStructuralMaterialWithNoneComboboxVm(commonMeasureDetails.Model.FilterElementsConfig);
            this.NestedElementsConfigVm = new NestedElementsFilteringComboboxVm(commonMeasureDetails.Model.NestedElementsConfig);
            OnPropertyChanged(nameof(StructuralMaterialFilterVm));
            OnPropertyChanged(nameof(NestedElementsConfigVm));

            // Both combo boxes share one visibility decision taken from the rule model.
            if(measureRule.Model.IsStrMaterialFiterVisible())
            {
                this.StructuralMaterialFilterVm.SetVisibility(Visibility.Visible);
                this.NestedElementsConfigVm.SetVisibility(Visibility.Visible);
            }
            else
            {
                this.StructuralMaterialFilterVm.SetVisibility(Visibility.Collapsed);
                this.NestedElementsConfigVm.SetVisibility(Visibility.Collapsed);
            }

            if(measureRule.Model.IsFrontInViewFilterVisible())
            {
                this.FrontBackFilterVisibility = Visibility.Visible;
            }
            else
            {
                this.FrontBackFilterVisibility = Visibility.Collapsed;
            }
            // Assigned before the dimension type step below, which reads and writes through this
            // property.
            CommonMeasureDetails = commonMeasureDetails;

            MeasureRule = measureRule;

            // The base helper receives the repository, the list loaded at construction and the
            // current value, and its result replaces DimensionType.
            CommonMeasureDetails.DimensionType = LoadDimensionDisplayModels(_dimensionTypesRepository, DimensionTypes,
                CommonMeasureDetails.DimensionType);

            // Pairs with the unsubscribe at the start of the next call.
            SubscribeHandlers(MeasureRule);
        }

        private void SubscribeHandlers(MeasureRuleWrapper measureRule)
        {
            measureRule.PropertyChanged += NotifyOrderChanged;
        }

        private void UnsubscribeHandlers(MeasureRuleWrapper measureRule)
        {
            measureRule.PropertyChanged -= NotifyOrderChanged;
        }

        /// <summary>
        /// Only a change of the MeasureDetails property is forwarded, and the published event
        /// carries no payload.
        /// </summary>
        private void NotifyOrderChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(MeasureRule.MeasureDetails))
            {
                _eventAggregator.GetEvent<MeasureDetailsOrderChangeEvent>().Publish();
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// A configuration change rebuilds the list from that configuration's rules.
        /// </summary>
        private void ConfigurationChanged(MeasureConfigurationWrapper measureConfig)
        {
            MeasureRuleOrderChanged(measureConfig.Model.Rules);
        }

        /// <summary>
        /// Grid and level rules are left out, and the rest are grouped by category text joined with
        /// group id text. Example: rules A and B with the same category and group and rule C alone
        /// give the entries "A 1", "B 2" and "C".
        /// </summary>
        private void MeasureRuleOrderChanged(IEnumerable<MeasureRule> measureRules)
        {
            var list = new List<CommonMeasureDetailsDisplay>();
            var groupedRules = measureRules.
                Where(rule => !CategoryUtils.IsCategoryOneOf(rule.Category, new[] { Autodesk.Revit.DB.BuiltInCategory.OST_Grids, Autodesk.Revit.DB.BuiltInCategory.OST_Levels })).
                GroupBy(x => x.Category.ToString() + x.GroupId.ToString());
            foreach (var group in groupedRules)
            {
                // A rule with no other rule sharing its key keeps its plain name.
                if(group.Count() == 1)
                {
                    var rule = group.FirstOrDefault();
                    list.Add(new CommonMeasureDetailsDisplay(rule.Name,
                            new CommonMeasureDetailsWrapper(rule.CommonDetails)));
                }
                else
                {
                    // Numbering restarts at 1 in each group and follows the order the rules had in
                    // the input.
                    int i = 1;
                    foreach (var rule in group)
                    {
                        var name = rule.Name + " " + i.ToString();
                        list.Add(new CommonMeasureDetailsDisplay(name,
                            new CommonMeasureDetailsWrapper(rule.CommonDetails)));
                        i++;
                    }
                }
            }
            // A new list is assigned, so the setter raises the change notice for the bound list.
            AllCommonMeasureDetails = list;
        }
        #endregion

        #region Initialize

        /// <summary>
        /// Sources first, then dimension types from the repository, then event subscriptions.
        /// </summary>
        private void Initialize()
        {
            InitializeSources();
            LoadDimensionTypes();
            SubscribeEvents();
        }

        private void InitializeSources()
        {
            // Every value of each enum becomes a selectable option.
            AvailableIncludes = (IncludeElementsForMeasure[])System.Enum.GetValues(typeof(IncludeElementsForMeasure));
            AvailableFrontBackFilters = (MeasureFrontBackElements[])System.Enum.GetValues(typeof(MeasureFrontBackElements));
            // Totals offer only two sides per axis.
            TotalHorizontalSides = new[] { HorizontalDirection.Left, HorizontalDirection.Right };
            TotalVerticalSides = new[] { VerticalDirection.Top, VerticalDirection.Bottom };
        }

        /// <summary>
        /// Set by ChangeTotalMeasureDetails from the rule model's IsFrontInViewFilterVisible
        /// result.
        /// </summary>
        public Visibility FrontBackFilterVisibility
        {
            get => _frontBackFilterVisibility;
            set
            {
                _frontBackFilterVisibility = value;
                OnPropertyChanged(nameof(FrontBackFilterVisibility));
            }
        }

        private void LoadDimensionTypes()
        {
            // Loaded only here; switching rules does not reload the list, only the selected value
            // is matched against it.
            DimensionTypes = _dimensionTypesRepository.Get();
        }

        private void SubscribeEvents()
        {
            // Both subscriptions lead to the same rebuild of AllCommonMeasureDetails.
            _eventAggregator.GetEvent<MeasureConfigurationChangeEvent>().Subscribe(ConfigurationChanged);
            _eventAggregator.GetEvent<MeasureRulesOrderChangeEvent>().Subscribe(MeasureRuleOrderChanged);
        }

        #endregion
    }
}
