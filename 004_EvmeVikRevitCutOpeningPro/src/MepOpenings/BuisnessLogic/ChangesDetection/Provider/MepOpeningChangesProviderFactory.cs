/*
 * Assembles the composite MEP opening change provider for a given core manager, choosing its child
 * providers from the configuration. The order of the list matters: the composite runs children in
 * this order and stops at the first one that reports Delete or Unjoin, so the cutting-element and
 * depth checks go ahead of the dimension, position, host, type, shape, elevation and parameter
 * checks. The two optional children are gated in opposite ways. The cutting-element presence check
 * runs only when its setting is explicitly true. The family-type check runs unless its setting is
 * explicitly false, which includes the case of a missing configuration.
 */
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.CuttingElementCheckers;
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
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using System.Collections.Generic;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider
{
    /// <summary>
    /// Produces a new composite, with fresh child instances, on each Construct call.
    /// </summary>
    public class MepOpeningChangesProviderFactory : IFactory<IChangesProvider, CoBimCoreManager>
    {
        /// <summary>
        /// Read on every construction. It is also passed on to the parameter-value child.
        /// </summary>
        private ConfigurationVM _config;

        public MepOpeningChangesProviderFactory(ConfigurationVM config)
        {
            _config = config;
        }

        public IChangesProvider Construct(CoBimCoreManager docH)
        {
            var changeProviders = new List<IChangesProvider>();
            // A null configuration or null MainSettings leaves this check out.
            if (_config?.MainSettings?.CheckCuttingElementsPresence == true)
            {
                changeProviders.Add(new CuttingElementCheckChangeProvider(docH));
            }
            changeProviders.Add(new DepthChangeProviderByRecalculation(docH));
            changeProviders.Add(new MepCurveIntersectionCheckChangeProvider(docH));
            changeProviders.Add(new MepCurveSystemChangeProvider(docH));
            changeProviders.Add(new OffsetChangeProvider(docH));
            changeProviders.Add(new MepCurveDimensionsChangeProvider(docH));
            changeProviders.Add(new DimensionsChangeProvider(docH));
            changeProviders.Add(new PositionChangeProvider(docH));
            changeProviders.Add(new MepCurvePositionChangeProvider(docH));
            changeProviders.Add(new HostChangeProvider(docH));
            // The null-coalescing default of true means a null configuration or null settings
            // still adds the family-type check.
            if (_config?.MainSettings?.CheckOpeningFamilySymbol ?? true)
            {
                changeProviders.Add(new FamilyTypeChangeProvider(docH));
            }
            changeProviders.Add(new ShapeChangeProvider(docH));
            changeProviders.Add(new ElevationChangeProvider(docH));
            // The only child that receives the configuration; it reads MainSettings from it to
            // decide on approval parameters.
            changeProviders.Add(new ParameterValueChangeProvider(docH, _config));

            return new MepOpeningChangesProvider(docH, changeProviders);
        }
    }
}
