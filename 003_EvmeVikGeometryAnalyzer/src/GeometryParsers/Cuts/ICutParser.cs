/*
 * Declares the contract for turning a parsed element and its CutInfo into a list of ICut values.
 */
using System.Collections.Generic;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using EvmeVik.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes;
using EvmeVik.GeometryAnalyzer.GeometryParsers.PartParsers;
using EvmeVik.GeometryAnalyzer.Models;
using GeometryAnalyzer;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.Cuts
{
    public interface ICutParser
    {
        List<ICut> Calculate(IParsedElement element, CutInfo cutInfo);
    }
}
