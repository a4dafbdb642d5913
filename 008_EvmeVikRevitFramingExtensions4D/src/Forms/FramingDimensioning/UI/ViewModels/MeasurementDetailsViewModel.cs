/*
 * Backs the settings for one measurement direction of a measure rule. The constructor stores the
 * repositories, builds the source collections and loads the dimension and tag types once.
 * ChangeMeasuremenetDetails then swaps in a rule and its measurement details and reloads the text
 * note parameters for the rule's category. It also re-resolves the selected dimension type and
 * text note parameter against the loaded lists. MeasureSides is recomputed on every read from the
 * current view type, measurement type and rule, so both MeasurementDetails and MeasureRule must be
 * set before it is bound.
 */
using System.Collections.Generic;

using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.Common.Model;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    public partial class MeasurementDetailsViewModel : ViewModelBaseForDetails
    {
        #region Private Fields

        private readonly IGetRepositoryWithMaybe<DisplayModel> _dimensionTypesRepository;
        private readonly IGetRepositoryWithMaybe<DisplayModel> _tagTypesRepository;
        private readonly IGetRepositoryWithCategory<DisplayModel> _textNoteParametersRepository;
        private readonly IGetRepositoryWithMaybe<DisplayModel> _filtersRepository;
        private MeasurementDetailsWrapper _measurementDetails;
        private MeasureRuleWrapper _measureRule;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initialize runs last because LoadDimensionTypes reads the repository fields assigned
        /// above.
        /// </summary>
        public MeasurementDetailsViewModel(IGetRepositoryWithMaybe<DisplayModel> dimensionTypesRepository,
                                           IGetRepositoryWithMaybe<DisplayModel> tagTypesRepository,
                                           IGetRepositoryWithMaybe<DisplayModel> filtersRepository,
                                           IGetRepositoryWithCategory<DisplayModel> textNoteParametersRepository,
                                           bool displayTextNoteSettings = true)
        {
            DisplayTextNoteSettings = displayTextNoteSettings;
            _dimensionTypesRepository = dimensionTypesRepository;
            _tagTypesRepository = tagTypesRepository;
            _filtersRepository = filtersRepository;
            _textNoteParametersRepository = textNoteParametersRepository;
            Initialize();
        }

        #endregion Public Constructors

        #region Public Properties

        public MeasurementDetailsWrapper MeasurementDetails
        {
            get => _measurementDetails;
            set
            {
                _measurementDetails = value;
                OnPropertyChanged();
            }
        }
        public MeasureRuleWrapper MeasureRule
        {
            get => _measureRule;
            set
            {
                _measureRule = value;
                OnPropertyChanged();
            }
        }
        public IReadOnlyCollection<HorizontalDirection> HorizontalSides { get; private set; }

        public IReadOnlyCollection<VerticalDirection> VerticalSides { get; private set; }

        /// <summary>
        /// Looks up the provider by view type and then by measurement type, and asks it for the
        /// sides allowed by the rule model; both keys must be present in MeasureSidesByView, and
        /// nothing is cached between reads.
        /// </summary>
        public IEnumerable<MeasureSide> MeasureSides => MeasureSidesByView[MeasurementDetails.ViewType][MeasurementDetails.MeasurementType].Provide(MeasureRule.Model);

        /// <summary>
        /// Outer key is the view type, inner key the measurement type; each provider turns a rule
        /// into the array of sides that can be measured for that combination.
        /// </summary>
        public IReadOnlyDictionary<ElementViewType, IDictionary<Enumerators.MeasurementType, IValueProvider<EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.MeasureRule, MeasureSide[]>>> MeasureSidesByView { get; private set; }

        public IEnumerable<DisplayModel> DimensionTypes { get; private set; }

        public IEnumerable<DisplayModel> TagTypes { get; private set; }

        public IEnumerable<DisplayModel> TextNoteParameters { get; private set; }
        public bool DisplayTextNoteSettings { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Rule and details are assigned first, and each raises its own notification.
        /// TextNoteParameters is then reloaded for the category derived from the rule model. It
        /// must be loaded before the last line, which resolves the text note parameter against it.
        /// DimensionTypes, by contrast, is the list read once at construction.
        /// </summary>
        public void ChangeMeasuremenetDetails(
            MeasureRuleWrapper measureRule,
            MeasurementDetailsWrapper measurementDetails)
        {
            MeasureRule = measureRule;
            MeasurementDetails = measurementDetails;
            // A null measureRule throws here, after MeasureRule and MeasurementDetails have
            // already been replaced.
            TextNoteParameters = _textNoteParametersRepository.GetForCatagory(DefaultMeasureConfigurationFactory.GetCategoryForParametersWhenCategoryInvalid(measureRule.Model));
            // Raised by hand because the property's private setter raises nothing.
            OnPropertyChanged(nameof(TextNoteParameters));
            MeasurementDetails.DimensionType = LoadDimensionDisplayModels(_dimensionTypesRepository, DimensionTypes, MeasurementDetails.DimensionType);
            MeasurementDetails.TextNoteText.Parameter = LoadDimensionDisplayModels(_textNoteParametersRepository, TextNoteParameters, MeasurementDetails.TextNoteText.Parameter);
        }

        #endregion Public Methods

        #region Private Methods

        private void Initialize()
        {
            InitializeSourceCollections();
            LoadDimensionTypes();
        }

        /// <summary>
        /// Each repository is read once, so these lists stay the same across later rule changes.
        /// </summary>
        private void LoadDimensionTypes()
        {
            DimensionTypes = _dimensionTypesRepository.Get();
            TagTypes = _tagTypesRepository.Get();
        }

        #endregion Private Methods
    }
}
