using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing
{
    /// <summary>
    /// New pairs sorted by what parsing found: valid ones, ones whose elements are not supported,
    /// ones without an intersection of the location line, and ones whose intersection is not
    /// supported.
    /// </summary>
    public class PairsParsingResult
    {
        public List<ElementPair> ValidPairs { get; } = new List<ElementPair>();

        public List<ElementPair> NotSupportedElements { get; } = new List<ElementPair>();

        public List<ElementPair> IntersectionNotFound { get; } = new List<ElementPair>();

        public List<ElementPair> NotSupportedIntersection { get; } = new List<ElementPair>();
    }
}
