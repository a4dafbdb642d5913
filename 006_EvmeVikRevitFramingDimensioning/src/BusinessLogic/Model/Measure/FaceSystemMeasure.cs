using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure
{
    /// <summary>
    /// The planar faces of an element that a dimension can refer to: along a direction, those
    /// whose normal runs along it, each with its position on that direction.
    /// </summary>
    public class FaceSystemMeasure : ElementMeasureBase
    {
        private const double Tolerance = 1e-6;
        private readonly List<FaceAndTransfom> _faces;

        public FaceSystemMeasure(IEnumerable<FaceAndTransfom> faces, XYZ viewX, XYZ viewY, bool isSloped) : base(viewX, viewY)
        {
            _faces = faces?.ToList() ?? new List<FaceAndTransfom>();
        }

        /// <summary>
        /// The referenced faces across the direction, ordered along it, one per position.
        /// </summary>
        public List<Tuple<double, Reference>> GetReferences(XYZ direction)
        {
            return _faces
                .Where(f => f.Face is PlanarFace planar && planar.Reference != null &&
                            Math.Abs(Math.Abs(f.Transform.OfVector(planar.FaceNormal).DotProduct(direction)) - 1) < Tolerance)
                .Select(f => Tuple.Create(f.Transform.OfPoint(((PlanarFace)f.Face).Origin).DotProduct(direction), ConvertReference(f.Face.Reference)))
                .GroupBy(p => Math.Round(p.Item1, 6))
                .Select(g => g.First())
                .OrderBy(p => p.Item1)
                .ToList();
        }

        protected virtual Reference ConvertReference(Reference reference) => reference;
    }
}
