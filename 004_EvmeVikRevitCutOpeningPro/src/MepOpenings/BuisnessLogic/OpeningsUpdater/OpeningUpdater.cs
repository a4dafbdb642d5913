/*
 * Runs every per-aspect updater on one opening pair in list order and combines their outcomes into
 * a single result. Each updater's returned pair is passed on to the next one. When every produced
 * result is Updated, the last result is returned with its state cleared, unless deletion was
 * marked. When some result is not Updated, the state is set from the main change found by the
 * overall change provider. Null means nothing was updated or no change remained.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.Models;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
  public class OpeningUpdater : IOpeningUpdateProvider
  {
    private CoBimCoreManager _docH;
    private IChangesProvider _changesProvider;
    private IValueProvider<List<ElementChangeType>, ElementChangeType> _mainChangeDefiner;

    private List<IValueProvider<CutOpeningPro.Models.Pair.ElementPair, IOpeningUpdateResult>> _changeUpdaters;

    public OpeningUpdater(CoBimCoreManager docH, IChangesProvider changesProvider,
      IValueProvider<List<ElementChangeType>, ElementChangeType> mainChangeDefiner,
      List<IValueProvider<CutOpeningPro.Models.Pair.ElementPair, IOpeningUpdateResult>> changeUpdaters)
    {
      _docH = docH;
      _changesProvider = changesProvider;
      _mainChangeDefiner = mainChangeDefiner;
      _changeUpdaters = changeUpdaters;
    }

    public IOpeningUpdateResult Provide(CutOpeningPro.Models.Pair.ElementPair item)
    {
      // A null pair or an empty updater list yields null at once.
      if (item != null && !CollectionUtils.IsNullOrEmptyIList(_changeUpdaters))
      {
        var results = new List<IOpeningUpdateResult>();
        foreach (var provider in _changeUpdaters)
        {
          var res = provider.Provide(item);

          if (res != null)
          {
            item = res.Pair;
            results.Add(res);
          }
        }

        if (!CollectionUtils.IsNullOrEmptyIList(results))
        {
          if (results.All(x => x.UpdateResult == ElementChangeTypeResult.Updated))
          {
            // A pair marked Delete, as the host updater marks it when no host is left, keeps that
            // state so the deletion is still reported.
            if (results.LastOrDefault().Pair.PairStateType != ElementChangeType.Delete)
            {
              results.LastOrDefault().Pair.PairStateType = ElementChangeType.None;
            }
            return results.LastOrDefault();
          }
        }

        //если отверстие нуждается в обновлении, но не было обновлено, то необходимо установить статус обновления ему
        if (!CollectionUtils.IsNullOrEmptyIList(results))
        {
          if (results.Any(x => x.UpdateResult != ElementChangeTypeResult.Updated))
          {
            // Changes are detected again on the current pair, and the main change definer reduces
            // them to a single state for the pair.
            var changeTypes = _changesProvider.Provide(item);
            if (!CollectionUtils.IsNullOrEmptyIList(changeTypes))
            {
              item.PairStateType = _mainChangeDefiner.Provide(changeTypes);
              return new OpeningUpdateResult
              {
                Pair = item
              };
            }
          }
        }
      }
      return null;
    }
  }
}
