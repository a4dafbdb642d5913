using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using EvmeVik.GeometryAnalyzer.GeometryParsers.Cuts;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers
{
    /// <summary>
    /// Builds a beam parser that reads the bounding planes only; cuts are not parsed, so the cut
    /// parser chain given is not used.
    /// </summary>
    public class BeamParserOnlyBoundigPlanesProvider
    {
        public IBeamParserBase Construct(IChainedCutParser cutParser)
        {
            return new BoundingPlanesBeamParser();
        }
    }
}
