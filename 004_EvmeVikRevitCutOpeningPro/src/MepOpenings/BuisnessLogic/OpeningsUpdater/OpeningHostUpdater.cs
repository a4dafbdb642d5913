/*
 * Re-binds an opening to its current host when the host change provider reports a change, and
 * deletes the opening from the model when no host is found. In both cases the pair comes back
 * marked as updated. Without a reported change the result is null.
 */
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.HostChanges;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
  public class OpeningHostUpdater: IOpeningUpdateProvider
  {
    private CoBimCoreManager _docH;
    private OpeningUpdaterFactoryArgs _args;
    private IChangesProvider _changeProvider;

    public OpeningHostUpdater(CoBimCoreManager docH, EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM.ConfigurationVM config, OpeningUpdaterFactoryArgs args, IChangesProvider changeProvider)
    {
      _docH = docH;
      _args = args;
      _changeProvider = changeProvider;
    }

    public IOpeningUpdateResult Provide(CutOpeningPro.Models.Pair.ElementPair item)
    {
      IOpeningUpdateResult res = null;
      if (!CollectionUtils.IsNullOrEmptyIList(_changeProvider.Provide(item)))
      {
        ElementInfoCS hostElCs = ElementInfoCS.GetHostData(item.oElement);
        // A null host data object, or one without a host element, falls through to the deletion
        // branch.
        if (hostElCs?.HostElement != null)
        {
          item.HostElement = new HostElement(hostElCs.HostElement);
          item.AssignHostSharedParameter();
        }
        else
        {
          /* нет хоста у отверстия - удалить!!! */
          if (item.oElement != null)
          {
            item.oElement.DeleteElement();
            // The Delete state is kept by OpeningUpdater at the end of the pipeline, where any
            // other state is reset to None.
            item.PairStateType = ElementChangeType.Delete;
          }
        }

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
