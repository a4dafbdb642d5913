/*
 * Recalculates an opening pair's elevation when any of its change providers reports a change, and
 * returns the pair marked as updated; a null result means no change was detected.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
  public class OpeningElevationUpdater: IOpeningUpdateProvider
  {
    private CoBimCoreManager _docH;
    private OpeningUpdaterFactoryArgs _args;
    private List<IChangesProvider> _changeProviders;

    public OpeningElevationUpdater(CoBimCoreManager docH, EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM.ConfigurationVM config, OpeningUpdaterFactoryArgs args, List<IChangesProvider> changeProviders)
    {
      _docH = docH;
      _args = args;
      _changeProviders = changeProviders;
    }

    public IOpeningUpdateResult Provide(CutOpeningPro.Models.Pair.ElementPair item)
    {
      IOpeningUpdateResult res = null;
      // A provider counts as reporting a change only when it returns a non-empty list. If every
      // provider returns null or an empty list, the method returns null without touching the pair.
      if (!_changeProviders.Any(x => !CollectionUtils.IsNullOrEmptyIList(x.Provide(item))))
      {
        return res;
      }

      item.CalculateElevation(_docH.DocH.UiApp, false);

      res = new OpeningUpdateResult
      {
        Pair = item,
        UpdateResult = ElementChangeTypeResult.Updated
      };

      return res;
    }
  }
}
