/*
 * Declares a parser link that holds a predicate over an element and its CutInfo, an ICutParser,
 * and a Next link of the same type, so links can form a chain.
 */
using System;
using System.Collections.Generic;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using EvmeVik.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes;
using EvmeVik.GeometryAnalyzer.GeometryParsers.PartParsers;
using EvmeVik.GeometryAnalyzer.Models;
using GeometryAnalyzer;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.Cuts
{
    public interface IChainedCutParser
    {
        Func<IParsedElement, CutInfo, bool> Predicate { get; set; }
        IChainedCutParser Next { get; set; }
        ICutParser CutParser { get; set; }
        List<ICut> Calculate(IParsedElement beam, CutInfo cutInfo);
    }
}
