using Autodesk.Revit.DB;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    /// <summary>
    /// Reads a beam-like element; the transform takes its geometry into the coordinates wanted.
    /// </summary>
    public interface IBeamParserBase
    {
        IParsedElement Parse(Element element, Transform transform = null);
    }
}
