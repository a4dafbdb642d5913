/*
 * Drives the settings panel for one measure rule's nearest-element details, using a horizontal and
 * a vertical child view model. The constructor stores the repositories and builds both children
 * and the tag type list. ChangeMeasureDetails later loads a new rule and its details into this
 * class and both children, passing the group repository down. While some details are loaded, the
 * class listens to their MeasureSettingChanged event, so a toggle recolors the tab header and is
 * forwarded to OnMeasureSettingChanged. ChangeMeasureDetails must run before MeasureDetails or the
 * children's MeasurementDetails hold a value.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;

using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.Common.Model;
using EvmeVik.Revit.WPFStyles.EventsHandlers.WeakAction;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    public class NearestMeasureDetailsViewModel : ViewModelBaseForDetails
    {
        #region Private Fields

        /// <summary>
        /// These repositories are handed unchanged to both child NearestMeasurementDetailsViewModel
        /// instances in InitializeViewModel.
        /// </summary>
        private readonly IGetRepositoryWithMaybe<DisplayModel> _dimensionRepository;
        private readonly IGetRepositoryWithMaybe<DisplayModel> _tagRepository;
        private readonly IGetRepositoryWithMaybe<DisplayModel> _filtersRepository;
        private readonly IGetRepositoryWithCategory<DisplayModel> _textNoteParametersRepository;
        private MeasureNearDetailsWrapper _measureDetails;
        private readonly bool _displayTextNoteSettings;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// The setter raises no change notification; ChangeMeasureDetails raises it after
        /// assigning a new value.
        /// </summary>
        public Visibility TagVisibility { get; set; } = Visibility.Collapsed;
        #endregion Public Properties

        #region Public Constructors
        /// <summary>
        /// Called with the new Measure value whenever the loaded MeasureDetails publishes
        /// MeasureSettingChanged; the call is null-checked, so leaving this unset is allowed.
        /// </summary>
        public WeakAction<bool> OnMeasureSettingChanged;
        /// <summary>
        /// The fields are assigned before Initalize because InitializeViewModel passes them to the
        /// children; calling it earlier would hand them unset values.
        /// </summary>
        public NearestMeasureDetailsViewModel(IGetRepositoryWithMaybe<DisplayModel> dimensionRepository,
                                       IGetRepositoryWithMaybe<DisplayModel> tagRepository,
                                       IGetRepositoryWithCategory<DisplayModel> textNoteParametersRepository,
                                       bool displayTextNoteSettings = true)
        {
            _displayTextNoteSettings = displayTextNoteSettings;
            _dimensionRepository = dimensionRepository;
            _tagRepository = tagRepository;
            _textNoteParametersRepository = textNoteParametersRepository;
            Initalize();
        }

        #endregion Public Constructors

        #region Public Properties
        /// <summary>
        /// Within this class it is replaced only by ChangeMeasureDetails, which also moves the
        /// event subscription; assigning it directly leaves the subscription on the previous
        /// wrapper.
        /// </summary>
        public MeasureNearDetailsWrapper MeasureDetails
        {
            get => _measureDetails;
            set
            {
                _measureDetails = value;
                OnPropertyChanged();
            }
        }
        public NearestMeasurementDetailsViewModel HorizontalDetailsViewModel { get; private set; }

        public NearestMeasurementDetailsViewModel VerticalDetailsViewModel { get; private set; }

        public IEnumerable<DisplayModel> TagTypes { get; private set; }

        /// <summary>
        /// Red when either child's MeasurementDetails has Measure set to true, Green otherwise; a
        /// null child or null details counts as not measuring. Example: horizontal null, vertical
        /// true gives Red, and both false gives Green. The setter stores nothing and only raises
        /// the notification.
        /// </summary>
        public CustomTabControlHeaderColor CustomTabHeaderColor
        {
            get
            {
                return HorizontalDetailsViewModel?.MeasurementDetails?.Measure == true
                    || VerticalDetailsViewModel?.MeasurementDetails?.Measure == true
                    ? CustomTabControlHeaderColor.Red
                    : CustomTabControlHeaderColor.Green;
            }
            set
            {
                OnPropertyChanged();
            }
        }
        #endregion Public Properties

        #region Public Methods

        public void ChangeMeasureDetails(
            MeasureRuleWrapper measureRule,
            MeasureNearDetailsWrapper measureDetails,
            IGetRepositoryWithCategoryAndId<DisplayModel> groupRepository)
        {
            // Runs before MeasureDetails is overwritten, while the old wrapper's aggregator is
            // reachable; the null-conditional chain makes the first call, with nothing loaded, a
            // no-op.
            MeasureDetails?.EventAggregator?.GetEvent<MeasureSettingChanged>()?.Unsubscribe(MeasureSettingChanged);
            // A type test, so subclasses of RebarMeasureRule also show the tag settings.
            TagVisibility = measureRule.Model is RebarMeasureRule
                ? Visibility.Visible
                : Visibility.Collapsed;
            // Raised by hand because the TagVisibility setter raises nothing.
            OnPropertyChanged(nameof(TagVisibility));
            MeasureDetails = measureDetails;
            // Uses the TagTypes list read once at construction; the wrapper's current TagType goes
            // in and the result replaces it.
            MeasureDetails.TagType = LoadDimensionDisplayModels(_tagRepository, TagTypes, MeasureDetails.TagType);
            // Each child receives the same rule and group repository but its own direction's
            // details.
            HorizontalDetailsViewModel.ChangeMeasuremenetDetails(
                measureRule,
                measureDetails.HorizontalDetails,
                groupRepository);
            VerticalDetailsViewModel.ChangeMeasuremenetDetails(
                measureRule,
                measureDetails.VerticalDetails,
                groupRepository);
            var groupingModelsModifier = RemoveIsFrontInViewGroupingIfNotSectionView(measureDetails.ViewType);
            // Raised only after both children hold their new details, because the getter reads
            // their Measure values.
            OnPropertyChanged(nameof(CustomTabHeaderColor));
            // Subscribes to the new wrapper's aggregator; the next ChangeMeasureDetails call
            // removes this subscription before loading another wrapper.
            MeasureDetails.EventAggregator.GetEvent<MeasureSettingChanged>().Subscribe(MeasureSettingChanged);
        }

        private void MeasureSettingChanged(bool measure)
        {
            OnPropertyChanged(nameof(CustomTabHeaderColor));
            OnMeasureSettingChanged?.Execute(measure);
        }

        /// <summary>
        /// Returns null when viewType is Section, meaning no modifier. Otherwise it returns a
        /// function that never changes its input. If any option's Name equals "Is Front in View"
        /// exactly, it returns a filtered copy; otherwise it returns the same list instance.
        /// Example: [Level, Is Front in View] gives a new list [Level], and [Level] comes back
        /// unchanged.
        /// </summary>
        public static Func<List<DisplayModel>, List<DisplayModel>> RemoveIsFrontInViewGroupingIfNotSectionView(ElementViewType viewType)
        {
            Func<List<DisplayModel>, List<DisplayModel>> optionsModifier = null;
            if (viewType != ElementViewType.Section)
            {
                optionsModifier = available =>
                {
                    if (available.Any(x => x.Name == "Is Front in View"))
                    {
                        List<DisplayModel> newCollection = available.ToList();
                        newCollection.RemoveAll(x => x.Name == "Is Front in View");
                        return newCollection;
                    }
                    return available;
                };
            }
            return optionsModifier;
        }

        #endregion Public Methods

        #region Private Methods
        private void Initalize()
        {
            InitializeViewModel();
        }
        /// <summary>
        /// Both children get identical repositories and the same text note flag; they differ only
        /// in the details each receives later. TagTypes is read once here and reused on every
        /// ChangeMeasureDetails call.
        /// </summary>
        private void InitializeViewModel()
        {
            HorizontalDetailsViewModel = new NearestMeasurementDetailsViewModel(_dimensionRepository,
                                                                        _tagRepository,
                                                                        _filtersRepository,
                                                                        _textNoteParametersRepository,
                                                                        _displayTextNoteSettings);
            VerticalDetailsViewModel = new NearestMeasurementDetailsViewModel(_dimensionRepository,
                                                                      _tagRepository,
                                                                      _filtersRepository,
                                                                      _textNoteParametersRepository,
                                                                      _displayTextNoteSettings);
            TagTypes = _tagRepository.Get();
        }
        #endregion Private Methods
    }
}
