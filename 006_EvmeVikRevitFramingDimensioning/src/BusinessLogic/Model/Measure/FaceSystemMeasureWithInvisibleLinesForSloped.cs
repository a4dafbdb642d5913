/*
 * Finds dimension references on the hidden lines of a family instance's geometry, for face-system
 * measures of sloped elements. Lines are read lazily on the first GetLineReference call. That call
 * scans the geometry, including non-visible objects in the active view, and keeps only lines whose
 * reference the instance reports as weak. Each kept line is paired with its copy transformed into
 * model coordinates. Lookups match on the model copy but return the reference of the geometry
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Geometry;
using EvmeVik.Geometry.ReferencePlanesUtilities;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure
{
    public class FaceSystemMeasureWithInvisibleLinesForSloped : FaceSystemMeasure
    {
        private readonly Element _measuredElement;
        private Dictionary<XYZ, Dictionary<XYZ, Line>> _distinctPointToLineWithDirection;
        private List<Tuple<Line, Line>> _lineInModelAndLineInGeometry;
        private List<Tuple<Transform, Line>> _linesAndTransforms;

        public FaceSystemMeasureWithInvisibleLinesForSloped(Element measuredElement, IEnumerable<FaceAndTransfom> faces, XYZ viewX, XYZ viewY) : base(faces, viewX, viewY, true)
        {
            _measuredElement = measuredElement;
        }

        private void InitLines()
        {
            var familyInstance = _measuredElement as FamilyInstance;
            _distinctPointToLineWithDirection = new Dictionary<XYZ, Dictionary<XYZ, Line>>();

            var options = new Options
            { IncludeNonVisibleObjects = true, View = _measuredElement.Document.ActiveView, ComputeReferences = true };

            _linesAndTransforms = _measuredElement.GetLinesFromElementGeometry(options);

            // OrderBy is stable, so lines with a non-identity transform come first (false sorts
            // before true) and the original order holds within each group. This order decides
            // which line wins in GetLineReference.
            _linesAndTransforms = _linesAndTransforms.OrderBy(x => x.Item1.IsIdentity).ToList();

            _lineInModelAndLineInGeometry = new List<Tuple<Line, Line>>();

            foreach ((var transform, var line) in _linesAndTransforms)
            {
                var referenceType = familyInstance.GetReferenceType(line.Reference);
                familyInstance.GetReferenceName(line.Reference);

                if (referenceType == FamilyInstanceReferenceType.WeakReference)
                {
                    var lineModel = line.CreateTransformed(transform) as Line;

                    _lineInModelAndLineInGeometry.Add(new Tuple<Line, Line>(lineModel, line));
                }
            }
        }

        public Reference GetLineReference(XYZ point, XYZ direction)
        {
            if (_lineInModelAndLineInGeometry == null)
                InitLines();

            // Keeps only lines perpendicular to the requested direction, since a dimension along
            // that direction runs between such lines.
            var linesByDirection =
                _lineInModelAndLineInGeometry.FindAll(x => x.Item1.Direction.IsVectorsPerpendicular(direction));

            // The ray runs along the view normal (right × up), so a point that lies off a line
            // only along the viewing depth still counts as on it.
            var rayDirection = RightDirection.CrossProduct(UpDirection);

            foreach ((var l, var lineInModel) in linesByDirection)
                if (l.IsPointInLine(point) || VectorUtils
                        .GetVector(ProjectionUtils.GetPointProjected(l, point), point).IsVectorsEqualAnySide(
                            rayDirection))
                    return lineInModel.Reference;

            return null;
        }

        /// <summary>
        /// Returns the instance's Front reference and does not use the collected lines.
        /// </summary>
        public Reference GetStartReferenceOfTotalLengthDimension()
        {
            Reference refer = ReferencePlaneUtils.GetReferenceFromInstanceByType(_measuredElement as FamilyInstance, FamilyInstanceReferenceType.Front);

            return refer;
        }
    }
}
