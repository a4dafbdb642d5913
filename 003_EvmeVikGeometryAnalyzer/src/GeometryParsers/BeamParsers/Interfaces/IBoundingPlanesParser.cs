using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.ValueObjects;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    /// <summary>
    /// Finds the planes that bound a set of faces along given side directions.
    /// </summary>
    public interface IBoundingPlanesParser
    {
        BoundingPlanes Parse(PositionVectors vectors, List<FaceInfo> faces, Transform transform);
    }
}
