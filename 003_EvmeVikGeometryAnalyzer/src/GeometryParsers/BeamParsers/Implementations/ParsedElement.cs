using Autodesk.Revit.DB;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using EvmeVik.GeometryAnalyzer.ValueObjects;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
    /// <summary>
    /// The result of parsing an element: the element and its bounding planes.
    /// </summary>
    public class ParsedElement : IParsedElement
    {
        public ParsedElement(Element element, BoundingPlanes boundingPlanes)
        {
            E = element;
            BP = boundingPlanes;
        }

        public Element E { get; }
        public BoundingPlanes BP { get; }
    }
}
