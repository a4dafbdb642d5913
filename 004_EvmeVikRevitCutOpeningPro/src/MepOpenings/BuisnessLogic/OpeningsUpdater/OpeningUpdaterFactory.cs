/*
 * Builds the opening update pipeline: one updater per aspect of an opening, each paired with the
 * change provider that detects that aspect, wrapped in an OpeningUpdater that runs them in list
 * order. Each updater sees the pair as the previous one left it. The order is MEP system, shape,
 * family type, host, dimensions, depth, curve dimensions, offsets, position, curve position,
 * elevation and parameter values. All updaters built by one call share the same args, and the
 * configuration decides whether the family-type check is included.
 */
using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.DimensionsChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ElevationChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.HostChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.MepCurveDimensionsChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.OffsetChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ParametetValuesChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.PositionChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ShapeChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.SystemChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.TypeChanges;
using EvmeVik.Revit.CutOpeningPro.Models;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
  public class OpeningUpdaterFactory: IFactory<IOpeningUpdateProvider, OpeningUpdaterFactoryArgs>
  {
    private CoBimCoreManager _docH;
    private EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM.ConfigurationVM _config;
    /// <summary>
    /// These two are not given to the per-aspect updaters; they are passed to OpeningUpdater for
    /// its fallback state when an update did not succeed.
    /// </summary>
    private IChangesProvider _changesProvider;
    private IValueProvider<List<ElementChangeType>, ElementChangeType> _mainChangeDefiner;

    public OpeningUpdaterFactory(CoBimCoreManager docH, EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM.ConfigurationVM config, IChangesProvider changesProvider, IValueProvider<List<ElementChangeType>, ElementChangeType> mainChangeDefiner)
    {
      _docH = docH;
      _config = config;
      _changesProvider = changesProvider;
      _mainChangeDefiner = mainChangeDefiner;
    }

    /// <summary>
    /// Each call creates fresh updater and provider instances bound to the given args, so pipelines
    /// built for different modes share only the manager and the configuration.
    /// </summary>
    public IOpeningUpdateProvider Construct(OpeningUpdaterFactoryArgs args)
    {
      /* обновление системы элемента (в частности - при обновлении геометрии) */
      var chgUpdaters = new List<IValueProvider<CutOpeningPro.Models.Pair.ElementPair, IOpeningUpdateResult>>();
      chgUpdaters.Add(new OpeningMepSystemUpdater(_docH, _config, args,
        new List<IChangesProvider>()
        {
          new MepCurveSystemChangeProvider(_docH)
        }));
      chgUpdaters.Add(new OpeningShapeUpdater(_docH, _config, args, new ShapeChangeProvider(_docH)));

      // The family-type updater is included when CheckOpeningFamilySymbol is enabled, and also
      // when the configuration or its main settings are null.
      if (_config?.MainSettings?.CheckOpeningFamilySymbol ?? true)
      {
        chgUpdaters.Add(new OpeningTypeUpdater(_docH, _config, args, new FamilyTypeChangeProvider(_docH)));
      }
      // Runs after the shape and type updaters. When it deletes an opening, the Delete state it
      // sets is kept by OpeningUpdater at the end.
      chgUpdaters.Add(new OpeningHostUpdater(_docH, _config, args, new HostChangeProvider(_docH)));
      chgUpdaters.Add(new OpeningDimensionsUpdater(_docH, _config, args, new DimensionsChangeProvider(_docH)));
      chgUpdaters.Add(new OpeningDepthUpdater(_docH, _config, args,
        new DepthChangeProviderByRecalculation(_docH)));
      chgUpdaters.Add(new OpeningMepCurveDimensionsUpdater(_docH, _config, args, new MepCurveDimensionsChangeProvider(_docH)));
      chgUpdaters.Add(new OpeningOffsetsUpdater(_docH, _config, args, new OffsetChangeProvider(_docH)));
      chgUpdaters.Add(new OpeningPositionUpdater(_docH, _config, args, new List<IChangesProvider>()
      { 
        new PositionChangeProvider(_docH)
      }));
      chgUpdaters.Add(new OpeningMepCurvePositionUpdater(_docH, _config, args, new List<IChangesProvider>()
      { 
        new MepCurvePositionChangeProvider(_docH)
      }));
      chgUpdaters.Add(new OpeningElevationUpdater(_docH, _config, args, new List<IChangesProvider>()
      {
        new ElevationChangeProvider(_docH)
      }));
      
      chgUpdaters.Add(new OpeningParameterValuesUpdater(_docH, _config, args, new List<IChangesProvider>()
      {
        new ParameterValueChangeProvider(_docH, _config)
      }));
      return new OpeningUpdater(_docH, _changesProvider, _mainChangeDefiner, chgUpdaters);
    }
  }

  /// <summary>
  /// Carries the mode for one update run. The position, offset and shape updaters read Undo and
  /// Mode, and in undo or XML-import mode they write stored values to the model instead of reading
  /// the model into the pair.
  /// </summary>
  public class OpeningUpdaterFactoryArgs
  {
    public bool Undo { get; set; }

    public WorkMode Mode { get; set; }

    public OpeningUpdaterFactoryArgs(bool undo, WorkMode mode)
    {
      Undo = undo;
      Mode = mode;
    }
  }
}
