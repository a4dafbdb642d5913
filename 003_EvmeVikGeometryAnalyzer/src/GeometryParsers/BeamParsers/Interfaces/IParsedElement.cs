using Autodesk.Revit.DB;
using EvmeVik.GeometryAnalyzer.ValueObjects;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    /// <summary>
    /// An element read by a parser: the element and the planes that bound it.
    /// </summary>
    public interface IParsedElement
    {
        Element E { get; }
        BoundingPlanes BP { get; }
    }
}
