/*
 * Copies parameter values from the exported openings XML onto an existing opening when any change
 * provider reports changes for its pair. Names that are reserved for dimensions, used for
 * approval, or already copied from the cutting element are filtered out first, so only the other
 * exported values are written. A non-null update result comes back only when something was
 * written.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
    using EvmeVik.BimCore;
    using EvmeVik.Common.ValueProviders.Interfaces;
    using EvmeVik.ElementExtentions;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.FittingsInfoProviders;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
    using EvmeVik.Revit.CutOpeningPro.Models;
    using EvmeVik.Revit.CutOpeningPro.Models.Pair;
    using EvmeVik.Utilities;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// OpeningParameterValuesUpdater.
    /// </summary>
    public class OpeningParameterValuesUpdater : IOpeningUpdateProvider
    {
        private CoBimCoreManager _docH;

        private OpeningUpdaterFactoryArgs _args;

        private List<IChangesProvider> _changeProviders;

        private List<string> _reservedDimensionsNames;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpeningParameterValuesUpdater"/> class.
        /// </summary>
        /// <param name="docH">docH.</param>
        /// <param name="config">config.</param>
        /// <param name="args">args.</param>
        /// <param name="changeProviders">changeProviders.</param>
        public OpeningParameterValuesUpdater(CoBimCoreManager docH, ConfigurationVM config, OpeningUpdaterFactoryArgs args, List<IChangesProvider> changeProviders)
        {
            _docH = docH;
            _args = args;
            _changeProviders = changeProviders;
            // The reserved dimension names are read once per updater and reused for every pair it
            // checks.
            _reservedDimensionsNames = GlobalParametersOpenings.GetReservedDimensionsNames();
        }

        /// <summary>
        /// Provide.
        /// </summary>
        /// <param name="item">item.</param>
        /// <returns>IOpeningUpdateResult.</returns>
        public IOpeningUpdateResult Provide(ElementPair item)
        {
            IOpeningUpdateResult result = null;
            // Each change provider is asked in turn, and checking stops at the first one that
            // returns a non-empty list; if none does, no parameters are touched and null is
            // returned.
            if (_changeProviders.Any(x => !CollectionUtils.IsNullOrEmptyIList(x.Provide(item))))
            {
                // A value is kept only if its name matches none of the three excluded sets; with
                // nothing left, the opening is left unchanged and the result stays null.
                var datas = item.ParameterFromExportedOpeningsXml.FindAll(x => 
                !_reservedDimensionsNames.Any(name => name == x.Name) && 
                !ExportedOpeningApproval.ApprovalParameterNames.Any(ap => ap == x.Name) &&
                !item.CuttingElement.ParametersForCopy.Any(p => p.Name == x.Name));

                if (!CollectionUtils.IsNullOrEmptyIList(datas))
                {
                    // The values are written to the opening element of the pair, with "##" passed
                    // through to the assignment routine.
                    ExportedOpeningApproval.AssignExportedParameterValues(item.oElement, datas, "##");
                    result = new OpeningUpdateResult() { Pair = item, UpdateResult = Enums.ElementChangeTypeResult.Updated };
                }
            }

            return result;
        }
    }
}
