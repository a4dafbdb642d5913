/*
 * Distributes a selected measure rule to child view models: common details, text note settings,
 * and one details view model per view type. ChangeMeasureRule builds a filtered, cached group
 * repository for each call and chooses the filter by whether the rule is point-based. A nested
 * rule is instead forwarded, by position, to the view models in InnerMeasureRules. Only instances
 * created outside multi-rule mode subscribe to MeasureRuleChangeEvent. Any exception during a
 * switch is swallowed, leaving children that were already updated as they are.
 */
using System.Collections.Generic;
using Prism.Events;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Model;
using EvmeVik.Repository.Repositories.Interfaces;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingDimensioning.DataAccess.DecoratingRepositories;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Models;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TextNotes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    public class MeasureRuleViewModel : ViewModelBaseForDetails
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Items carry a HashSet&lt;int&gt; payload that is dropped when the items are converted to
        /// plain DisplayModel in ChangeMeasureRule.
        /// </summary>
        private readonly IGetRepositoryWithCategoryAndId<DisplayModel<HashSet<int>>> _dimensionGroupRepository;
        private readonly IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object>> _availableParameterFiltersRepository;
        /// <summary>
        /// Both group filters are assigned in Initialize and take a group id string.
        /// </summary>
        private System.Func<string, bool> _groupFilterForNotPointRules;
        private System.Func<string, bool> _defaultGroupFilter;
        /// <summary>
        /// Comes from isMultiRuleMode; when true, SubscribeEvents does not subscribe this instance.
        /// </summary>
        private bool _isNested;

        public MeasureRuleViewModel(CommonMeasureDetailsViewModel detailsViewModel,
            MainTextNoteSettingsViewModel textNoteSettingsViewModel, MeasureDetailsViewModel horizontalViewModel,
            MeasureDetailsViewModel verticalViewModel, MeasureDetailsViewModel sectionViewModel,
            MeasureDetailsViewModel diagonalViewModel, MeasureDetailsViewModel parallelSectionViewModel, NearestMeasureDetailsViewModel nearestViewModel,
            IGetRepositoryWithCategoryAndId<DisplayModel<HashSet<int>>> dimensionGroupRepository,
            IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object>> availableParameterFiltersRepository, IEventAggregator eventAggregator, bool isMultiRuleMode)
        {
            // Set before Initialize, because SubscribeEvents reads it.
            _isNested = isMultiRuleMode;
            CommonDetailsViewModel = detailsViewModel;
            TextNoteSettingsViewModel = textNoteSettingsViewModel;
            HorizontalViewModel = horizontalViewModel;
            VerticalViewModel = verticalViewModel;
            SectionViewModel = sectionViewModel;
            DiagonalViewModel = diagonalViewModel;
            ParallelSectionViewModel = parallelSectionViewModel;
            NearestViewModel = nearestViewModel;
            _dimensionGroupRepository = dimensionGroupRepository;
            _availableParameterFiltersRepository = availableParameterFiltersRepository;
            _eventAggregator = eventAggregator;
            Initialize();
        }

        #region Properties
        /// <summary>
        /// ChangeMeasureRule only creates an empty list when this is null; the entries are expected
        /// to be added by whoever creates this view model.
        /// </summary>
        public List<MeasureRuleViewModel> InnerMeasureRules { get; set; }

        public CommonMeasureDetailsViewModel CommonDetailsViewModel { get; private set; }

        public RebarCommonMeasureSettingsWrapper RebarCommonMeasureSettingsVm { get; private set; }

        public RebarMeasureFiltersWrapper RebarMeasureFiltersVm { get; private set; }

        public MainTextNoteSettingsViewModel TextNoteSettingsViewModel { get; private set; }

        public MeasureDetailsViewModel HorizontalViewModel { get; private set; }

        public MeasureDetailsViewModel VerticalViewModel { get; private set; }

        public MeasureDetailsViewModel SectionViewModel { get; private set; }

        public MeasureDetailsViewModel DiagonalViewModel { get; private set; }

        public MeasureDetailsViewModel ParallelSectionViewModel { get; private set; }

        public NearestMeasureDetailsViewModel NearestViewModel { get; set; }

        /// <summary>
        /// The whole switch runs inside a try with an empty catch, so an exception at any step
        /// stops the remaining steps without a report.
        /// </summary>
        public void ChangeMeasureRule(MeasureRuleWrapper rule)
        {
            try
            {
                // Point-based rules see every group, while other rules hide the groups with ids
                // "3" and "4".
                var groupFilter = rule.IsPointBased ? _defaultGroupFilter : _groupFilterForNotPointRules;
                // The source items are converted to DisplayModel with the same Id and Name, and
                // only those whose Id passes groupFilter are kept. The result is cached by Id and
                // built anew on each call so that it matches the current rule's filter.
                var groupRepository = new CachedGetRepositoryWithCategory<DisplayModel>(
                    new CastRepositoryWithCategory<DisplayModel<HashSet<int>>, DisplayModel>(_dimensionGroupRepository,
                        m => new DisplayModel(m.Id, m.Name),
                        m => groupFilter(m.Id)),
                    i => i.Id);
                // The i-th inner rule goes to the i-th inner view model, so the list needs at
                // least as many entries as the rule has inner rules. The return leaves this
                // instance's own child view models unchanged.
                if (rule.IsNestedRule())
                {
                    if(InnerMeasureRules == null)
                    {
                        InnerMeasureRules = new List<MeasureRuleViewModel>();
                    }
                    int i = 0;
                    foreach (var innerRule in rule.InnerMeasureRules)
                    {
                        InnerMeasureRules[i].ChangeMeasureRule(innerRule);
                        i++;
                    }
                    return;
                }
                // These properties are replaced without a change notice in this class;
                // CommonDetailsViewModel builds its own pair of wrappers from the same rule.
                if (rule.Model is RebarMeasureRule rebarRule)
                {
                    this.RebarCommonMeasureSettingsVm = new RebarCommonMeasureSettingsWrapper(rebarRule.RebarCommonSettings);
                    this.RebarMeasureFiltersVm = new RebarMeasureFiltersWrapper(rebarRule.Filters);
                }
                else
                {
                    this.RebarCommonMeasureSettingsVm = null;
                    this.RebarMeasureFiltersVm = null;
                }
                // Common details are updated first, with the same group repository that every view
                // type below receives.
                CommonDetailsViewModel.ChangeTotalMeasureDetails(rule,
                    groupRepository,
                    _availableParameterFiltersRepository);
                TextNoteSettingsViewModel.ConfigurationChanged(rule.GeneralTextNoteSettings);
                // Each view type uses the rule's first details of that type; if there is none,
                // that child view model keeps its previous state.
                ChangeMeasureDetails(rule,
                    ElementViewType.Horizontal,
                    md => HorizontalViewModel.ChangeMeasureDetails(rule, md, groupRepository));
                ChangeMeasureDetails(rule,
                    ElementViewType.Vertical,
                    md => VerticalViewModel.ChangeMeasureDetails(rule, md, groupRepository));
                ChangeMeasureDetails(rule,
                    ElementViewType.Section,
                    md => SectionViewModel.ChangeMeasureDetails(rule, md, groupRepository));
                ChangeMeasureDetails(rule,
                    ElementViewType.Diagonal,
                    md => DiagonalViewModel.ChangeMeasureDetails(rule, md, groupRepository));
                ChangeMeasureDetails(rule,
                    ElementViewType.ParallelSection,
                    md => ParallelSectionViewModel.ChangeMeasureDetails(rule, md, groupRepository));
                ChangeMeasureDetails(rule,
                    ElementViewType.NearestElement,
                    md => NearestViewModel.ChangeMeasureDetails(rule, md, groupRepository));
            }
            catch { }
        }

        private void ChangeMeasureDetails(MeasureRuleWrapper measureRule,
            ElementViewType viewType, System.Action<MeasureDetailsWrapper> changeAction)
        {
            // Only the first match is used when several details share a view type.
            var details = measureRule.MeasureDetails.FirstOrDefault(md => md.ViewType == viewType);
            if (details != null)
            {
                changeAction.Invoke(details);
            }
        }
        
        private void ChangeMeasureDetails(MeasureRuleWrapper measureRule,
            ElementViewType viewType, System.Action<MeasureNearDetailsWrapper> changeAction)
        {
            // Reads NearDetails rather than searching MeasureDetails, so the viewType argument
            // plays no part here; a null NearDetails skips the update.
            if(measureRule.NearDetails != null)
            {
                changeAction.Invoke(measureRule.NearDetails);
            }
        }
        #endregion

        #region Initialize

        private void Initialize()
        {
            SubscribeEvents();
            // The ignore set is captured by the filter lambda below, so it lives as long as the
            // filter does.
            var  _ignoreGroups = new HashSet<string>{"3", "4"};
            _defaultGroupFilter = s => true;
            _groupFilterForNotPointRules = s => !_ignoreGroups.Contains(s);
        }

        private void SubscribeEvents()
        {
            // Instances in multi-rule mode are not subscribed, so only the outer view model
            // handles the event and forwards inner rules itself.
            if(!_isNested)
            {
                _eventAggregator.GetEvent<MeasureRuleChangeEvent>().Subscribe(ChangeMeasureRule);
            }
        }

        #endregion
    }
}
