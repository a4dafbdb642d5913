/*
 * Takes a batch of pairs together with the full pair list and returns a list of pairs.
 */
using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain;

public interface IOpeningProcessor
{
    List<ElementPair> ProcessPairs(List<ElementPair> pairs, List<ElementPair> allPairs);
}
