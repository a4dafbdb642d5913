/*
 * Refreshes the MEP system data of the cutting elements behind an opening when any system change
 * provider reports a change, then writes that data into the opening's parameters. For a joined
 * opening, the cutting element of each sub-pair is refreshed; otherwise the pair's single cutting
 * element is refreshed. The pair is returned marked as updated, or null when no change was found.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.IdChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.SystemChanges;
using EvmeVik.Revit.CutOpeningPro.Models;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
  public class OpeningMepSystemUpdater : IOpeningUpdateProvider
    {
      private CoBimCoreManager _docH;
      private OpeningUpdaterFactoryArgs _args;
      private List<IChangesProvider> _changeProviders;

      public OpeningMepSystemUpdater(CoBimCoreManager docH, EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM.ConfigurationVM config, OpeningUpdaterFactoryArgs args, List<IChangesProvider> changeProviders)
      {
        _docH = docH;
        _args = args;
        _changeProviders = changeProviders;
      }

      public IOpeningUpdateResult Provide(CutOpeningPro.Models.Pair.ElementPair item)
      {
        IOpeningUpdateResult res = null;
        
        if (_changeProviders.Any(x => !CollectionUtils.IsNullOrEmptyIList(x.Provide(item))))
        {
          // A joined opening combines several cutting elements, so system data is gathered from
          // every sub-pair before the parameters are written on the combined pair.
          if (item.IsJoined)
          {
            foreach (var subItem in item.SubElementPairs)
            {
              subItem.CuttingElement.AssignMepSystemData();
            }
            item.AssignMepSystemDataParameters();
          }
          else
          {
            item.CuttingElement.AssignMepSystemData();
          } 
          
          // Runs for both branches, after the cutting element data has been refreshed.
          item.AssignMepSystemDataParameters();

          res = new OpeningUpdateResult
          {
            Pair = item,
            UpdateResult = ElementChangeTypeResult.Updated
          };
        }
        return res;
      }
    }
}
