/*
 * Chain-of-responsibility link that holds a processor, the next link and a predicate over a pair
 * list; ProcessOpenings receives the batch and the full pair list.
 */
using System;
using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain;

public interface IOpeningProcessorChain
{
    IOpeningProcessor Processor { get; set; }

    IOpeningProcessorChain Next { get; set; }

    Func<List<ElementPair>, bool> Predicate { get; set; }

    List<ElementPair> ProcessOpenings(List<ElementPair> pairs, List<ElementPair> allPairs);
}
