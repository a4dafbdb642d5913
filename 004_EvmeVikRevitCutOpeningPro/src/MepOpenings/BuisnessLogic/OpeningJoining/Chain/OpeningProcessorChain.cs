using System;
using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain;

/// <summary>
/// A link of the joining chain: when Predicate accepts the pairs, Processor handles them;
/// otherwise they are handed to Next. Without a Next nothing is processed.
/// </summary>
public class OpeningProcessorChain : IOpeningProcessorChain
{
    public OpeningProcessorChain(Func<List<ElementPair>, bool> predicate, IOpeningProcessor processor)
    {
        Predicate = predicate;
        Processor = processor;
    }

    public IOpeningProcessor Processor { get; set; }

    public IOpeningProcessorChain Next { get; set; }

    public Func<List<ElementPair>, bool> Predicate { get; set; }

    public List<ElementPair> ProcessOpenings(List<ElementPair> pairs, List<ElementPair> allPairs)
    {
        if (Predicate == null || Predicate(pairs))
        {
            return Processor.ProcessPairs(pairs, allPairs);
        }
        return Next != null ? Next.ProcessOpenings(pairs, allPairs) : new List<ElementPair>();
    }
}
