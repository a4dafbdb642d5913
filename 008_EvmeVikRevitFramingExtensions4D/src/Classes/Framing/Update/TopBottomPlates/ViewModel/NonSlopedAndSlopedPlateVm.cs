/*
 * Manages two plate settings blocks, one for non-sloped and one for sloped plates, for a single
 * plate type, plus a boolean rule parameter saying whether the two share settings.
 * CreateRuleParameters must run first: it builds both blocks from the frame configuration, inserts
 * the symmetry parameter at the head of the non-sloped block's list, and applies visibility and
 * names. Editing that parameter re-runs Sync, which hides the sloped block when the plates are
 * symmetrical. UpdateCustomJoinParameters writes both blocks back to the configuration. When the
 * plates are symmetrical, it then overwrites the sloped settings with a clone of the non-sloped
 * ones.
 */
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.Services.Miter;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.WPFStyles.EventsHandlers;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using Prism.Events;


namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.ViewModel
{
  public class NonSlopedAndSlopedPlateVm
  {
    private readonly DefaultFrameInfo _frameConfiguration;

    private readonly Document _doc;

    /// <summary>
    /// Passed to PlateBlockVmFactory for both blocks; this class never assigns it, so the value
    /// passed is false.
    /// </summary>
    private bool extendEndsIsEnabled;

    private readonly TypesFilter _typesFilter;

    private readonly StudType _plateType;

    private readonly IEventAggregator _eventAggregator;

    /// <summary>
    /// Optional cut-type parameter given to both blocks' CreateRuleParameters; it may be null.
    /// </summary>
    private RuleParameterExtended _platePlateCutTypeParameter;

    /// <summary>
    /// Null until CreateRuleParameters runs, so Sync and UpdateCustomJoinParameters need that call
    /// first.
    /// </summary>
    public PlateBlockVm NonSlopedVm { get; set; }

    public PlateBlockVm SlopedVm { get; set; }

    public NonSlopedAndSlopedPlateVm(
      StudType plateType,
      DefaultFrameInfo frameConfiguration,
      Document doc,
      TypesFilter typesFilter,
      IEventAggregator eventAggregator,
      RuleParameterExtended platePlateCutTypeParameter = null)
    {
      _platePlateCutTypeParameter = platePlateCutTypeParameter;
      _eventAggregator = eventAggregator;

      _plateType = plateType;
      _typesFilter = typesFilter;
      _frameConfiguration = frameConfiguration;
      _doc = doc;
    }

    /// <summary>
    /// A true value hides the sloped block and gives the non-sloped block the plain name of the
    /// plate type.
    /// </summary>
    public void Sync(bool areSymmetrical)
    {
      SetVisibilityAndNames(areSymmetrical);
    }

    private void SetVisibilityAndNames(bool areSymmetrical)
    {
      // Visibility is the inverse of the flag: when symmetrical, only the shared non-sloped block
      // is shown.
      if (SlopedVm != null)
      {
        SlopedVm.IsVisible = !areSymmetrical;
      }

      if (areSymmetrical)
      {
        // Names are always looked up with the Wood configuration and material, whatever ct and mt
        // were given to CreateRuleParameters.
        NonSlopedVm.DisplayName =
          StudTypeUtilities.GetEnumName(
            _plateType,
            ConfigurationType.Wood,
            StructuralMaterialType.Wood
          );
      }
      else
      {
        NonSlopedVm.DisplayName =
          StudTypeUtilities.GetEnumName(
            _plateType,
            ConfigurationType.Wood,
            StructuralMaterialType.Wood,
            "NonSlopedPlate"
          );
        SlopedVm.DisplayName =
          StudTypeUtilities.GetEnumName(
            _plateType,
            ConfigurationType.Wood,
            StructuralMaterialType.Wood,
            "SlopedPlate"
          );

        // Only this branch sets TAG, and switching back to symmetrical leaves it as set.
        NonSlopedVm.TAG = "CustomDisplayName";
        SlopedVm.TAG = "CustomDisplayName";
      }
    }

    private void PlatesAreSymmetricalChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
    {
      // Reads the new value from the sender on any property change. A null result, such as when
      // the sender is not a RuleParameterExtended, leaves the state as it is.
      bool? symmetrical = (sender as RuleParameterExtended)?.GetValueBoolean();
      if (symmetrical != null)
      {
        Sync(symmetrical.Value);
      }
    }

    public void CreateRuleParameters(BeamTypesCahce beamCache, ConfigurationType ct, StructuralMaterialType mt, bool newFormulaEnabled)
    {
      // Order matters: the blocks must exist before the symmetry parameter can be inserted into
      // NonSlopedVm's list.
      CreateSlopedNonSlopedVms(beamCache, ct, mt, newFormulaEnabled);

      CreateSlopedNonSlopedSymmetricalParameter();
    }

    private void CreateSlopedNonSlopedSymmetricalParameter()
    {
      // The default comes from the stored configuration for this plate type.
      bool areSymmetricalByDefault = PlatesDifferentBlocksHelper.IsPlatesSymmetrical(_frameConfiguration, _plateType);

      // The key must match the one UpdateSlopedNonSlopedSymmetricalParameter looks up to read the
      // value back.
      RuleParameterExtended rpSymmetrical = RuleParameterExtended.CreateBooleanParameter(
        "SlopedAndNonSlopedPlateAreSymmetrical",
        FramingLocalizationUtils.GetString("globalCaptionSlopedAndNonSlopedPlatesAreSymmetrical"),
        areSymmetricalByDefault,
        true,
        null
      );

      // Wrapped with MakeWeakSpecial, and given a callback that removes the wrapper h from
      // PropertyChanged.
      rpSymmetrical.PropertyChanged += EventHandlerUtils.MakeWeakSpecial<System.ComponentModel.PropertyChangedEventHandler>(
        PlatesAreSymmetricalChanged,
        h =>
        {
          rpSymmetrical.PropertyChanged -= h;
        });

      // Index 0 places it ahead of the parameters the block created itself. Only the non-sloped
      // block carries it.
      NonSlopedVm.RuleParameters.Insert(0, rpSymmetrical);

      // The handler was attached after the value was set, so the initial state has to be applied
      // here.
      SetVisibilityAndNames(areSymmetricalByDefault);
    }

    private void CreateSlopedNonSlopedVms(BeamTypesCahce beamCache, ConfigurationType ct, StructuralMaterialType mt, bool newFormulasEnabledX)
    {
      bool newFormulasEnabled = newFormulasEnabledX;

      // Each plate type picks its own pair of non-sloped and sloped settings from the
      // configuration. For example, BottomPad uses BottomPadSettings and SlopedBottomPadSettings.
      switch (_plateType)
      {
        case StudType.BottomStud:
          NonSlopedVm = PlateBlockVmFactory.Create(
            StudType.BottomStud,
            _frameConfiguration.BottomPlateSettings,
            _doc,
            _typesFilter,
            extendEndsIsEnabled,
            newFormulasEnabled,
            _eventAggregator
          );

          SlopedVm = PlateBlockVmFactory.Create(
            StudType.BottomStud,
            _frameConfiguration.SlopedBottomPlateSettings,
            _doc,
            _typesFilter,
            extendEndsIsEnabled,
            newFormulasEnabled,
            _eventAggregator
          );

          break;
        case StudType.TopCover:

          NonSlopedVm = PlateBlockVmFactory.Create(
            StudType.TopCover,
            _frameConfiguration.TopCoverSettings,
            _doc,
            _typesFilter,
            extendEndsIsEnabled,
            newFormulasEnabled,
            _eventAggregator
          );

          SlopedVm = PlateBlockVmFactory.Create(
            StudType.TopCover,
            _frameConfiguration.SlopedTopCoverSettings,
            _doc,
            _typesFilter,
            extendEndsIsEnabled,
            newFormulasEnabled,
            _eventAggregator
          );

          break;
        case StudType.BottomPad:
          NonSlopedVm = PlateBlockVmFactory.Create(
            StudType.BottomPad,
            _frameConfiguration.BottomPadSettings,
            _doc,
            _typesFilter,
            extendEndsIsEnabled,
            newFormulasEnabled,
            _eventAggregator
          );

          SlopedVm = PlateBlockVmFactory.Create(
            StudType.BottomPad,
            _frameConfiguration.SlopedBottomPadSettings,
            _doc,
            _typesFilter,
            extendEndsIsEnabled,
            newFormulasEnabled,
            _eventAggregator
          );

          break;
        case StudType.TopStud:
        // Any type not listed above also falls here and gets top plate settings created as
        // TopStud.
        default:
          NonSlopedVm = PlateBlockVmFactory.Create(
            StudType.TopStud,
            _frameConfiguration.TopPlateSettings,
            _doc,
            _typesFilter,
            extendEndsIsEnabled,
            newFormulasEnabled,
            _eventAggregator
          );

          SlopedVm = PlateBlockVmFactory.Create(
            StudType.TopStud,
            _frameConfiguration.SlopedTopPlateSettings,
            _doc,
            _typesFilter,
            extendEndsIsEnabled,
            newFormulasEnabled,
            _eventAggregator
          );

          break;
      }

      // Both blocks receive the same cut-type parameter instance.
      NonSlopedVm.CreateRuleParameters(beamCache, ct, mt, _platePlateCutTypeParameter);
      SlopedVm.CreateRuleParameters(beamCache, ct, mt, _platePlateCutTypeParameter);
    }

    /// <summary>
    /// The blocks are written back before the symmetry flag is handled, so a clone taken afterwards
    /// includes the non-sloped edits.
    /// </summary>
    public void UpdateCustomJoinParameters()
    {
      NonSlopedVm.UpdateFromRuleParameters();
      SlopedVm.UpdateFromRuleParameters();

      UpdateSlopedNonSlopedSymmetricalParameter();
    }

    private void UpdateSlopedNonSlopedSymmetricalParameter()
    {
      // There is no default branch here, so for a plate type other than the four listed, neither
      // the flag nor the settings are written.
      switch (_plateType)
      {
        case StudType.BottomStud:

          // Reads the symmetry parameter by its key from the non-sloped block, passing the
          // currently configured value along.
          _frameConfiguration.SlopedAndNonSlopedBottomPlateAreSymmetrical =
            NonSlopedVm.RuleParameters.UpdateBoolean(
              "SlopedAndNonSlopedPlateAreSymmetrical",
              _frameConfiguration.SlopedAndNonSlopedBottomPlateAreSymmetrical
            );

          if (_frameConfiguration.SlopedAndNonSlopedBottomPlateAreSymmetrical)
          {
            // When symmetrical, the sloped settings are replaced by CloneXML of the non-sloped
            // settings, which discards the values the sloped block just wrote.
            _frameConfiguration.SlopedBottomPlateSettings =
              _frameConfiguration.BottomPlateSettings.CloneXML();
          }

          break;

        case StudType.TopCover:

          // Top covers, bottom pads and top plates follow the same read-then-clone pattern, each
          // with its own flag and settings pair.
          _frameConfiguration.SlopedAndNonSlopedTopCoversAreSymmetrical =
            NonSlopedVm.RuleParameters.UpdateBoolean(
              "SlopedAndNonSlopedPlateAreSymmetrical",
              _frameConfiguration.SlopedAndNonSlopedTopCoversAreSymmetrical
            );

          if (_frameConfiguration.SlopedAndNonSlopedTopCoversAreSymmetrical)
          {
            _frameConfiguration.SlopedTopCoverSettings =
              _frameConfiguration.TopCoverSettings.CloneXML();
          }

          break;

        case StudType.BottomPad:

          _frameConfiguration.SlopedAndNonSlopedBottomPadsAreSymmetrical =
            NonSlopedVm.RuleParameters.UpdateBoolean(
              "SlopedAndNonSlopedPlateAreSymmetrical",
              _frameConfiguration.SlopedAndNonSlopedBottomPadsAreSymmetrical
            );

          if (_frameConfiguration.SlopedAndNonSlopedBottomPadsAreSymmetrical)
          {
            _frameConfiguration.SlopedBottomPadSettings =
              _frameConfiguration.BottomPadSettings.CloneXML();
          }

          break;

        case StudType.TopStud:
          _frameConfiguration.SlopedAndNonSlopedTopPlateAreSymmetrical =
            NonSlopedVm.RuleParameters.UpdateBoolean(
              "SlopedAndNonSlopedPlateAreSymmetrical",
              _frameConfiguration.SlopedAndNonSlopedTopPlateAreSymmetrical
            );

          if (_frameConfiguration.SlopedAndNonSlopedTopPlateAreSymmetrical)
          {
            _frameConfiguration.SlopedTopPlateSettings =
              _frameConfiguration.TopPlateSettings.CloneXML();
          }

          break;
      }
    }
  }
}
