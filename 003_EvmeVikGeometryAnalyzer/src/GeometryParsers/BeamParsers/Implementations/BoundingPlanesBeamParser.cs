using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.ValueObjects;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
    /// <summary>
    /// Reads only a beam's bounding planes: front and back across its location line's ends, left
    /// and right and bottom and top around it, in the beam's frame (up is Z, or X for a vertical
    /// beam).
    /// </summary>
    public class BoundingPlanesBeamParser : IBeamParserBase
    {
        private readonly IBoundingPlanesParser _boundingPlanesParser = new BoundingPlanesParser();

        public IParsedElement Parse(Element element, Transform transform = null)
        {
            transform = transform ?? Transform.Identity;
            XYZ direction = element.GetVectorOfElementLocationLine();
            if (direction.GetLength() < 1e-9)
                return null;
            XYZ up = direction.IsVertical() ? XYZ.BasisX : XYZ.BasisZ;
            XYZ right = direction.CrossProduct(up).Normalize();
            up = right.CrossProduct(direction).Normalize();
            var vectors = new PositionVectors
            {
                Left = right.Negate(),
                Right = right,
                Bottom = up.Negate(),
                Top = up,
                Front = direction.Negate(),
                Back = direction
            };
            Transform faces = Transform.Identity;
            var boundingPlanes = _boundingPlanesParser.Parse(vectors, FaceInfo.GetFacesAll(element, ref faces, false), transform);
            return boundingPlanes == null ? null : new ParsedElement(element, boundingPlanes);
        }
    }
}
