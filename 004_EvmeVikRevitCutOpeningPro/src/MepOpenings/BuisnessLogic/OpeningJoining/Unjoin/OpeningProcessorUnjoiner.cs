/*
 * Runs an unjoiner on selected joined openings and reconciles the shared list of all pairs with
 * its result.
 */
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Utilities;
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Unjoin
{
    public class OpeningProcessorUnjoiner : IOpeningProcessor
    {
        private CoBimCoreManager _docH;

        private IFactory<List<ElementPair>, List<ElementPair>> _openingsUnjoiner;

        public OpeningProcessorUnjoiner(CoBimCoreManager docH, IFactory<List<ElementPair>, List<ElementPair>> openingsUnjoiner)
        {
            _docH = docH;
            _openingsUnjoiner = openingsUnjoiner;
        }

        public List<ElementPair> ProcessPairs(List<ElementPair> pairs, List<ElementPair> allPairs)
        {
            var unjoinedPairs = _openingsUnjoiner?.Construct(pairs);

            if (!unjoinedPairs.IsNullOrEmptyIList())
            {
                // Pairs marked Delete, such as a joined opening cleared by OpeningsUnjoiner, are
                // dropped from allPairs by GUID and then from the returned list, so callers
                // receive only pairs that still exist.
                var unjoinedPairsForDelete = unjoinedPairs.FindAll(x => x.PairStateType == ElementChangeType.Delete);

                allPairs?.RemoveAll(x => unjoinedPairsForDelete.Any(p => p.GUID == x.GUID));
                unjoinedPairs.RemoveAll(x => x.PairStateType == ElementChangeType.Delete);
            }

            // Null when no unjoiner is set; an empty result passes through unchanged.
            return unjoinedPairs;
        }
    }
}
