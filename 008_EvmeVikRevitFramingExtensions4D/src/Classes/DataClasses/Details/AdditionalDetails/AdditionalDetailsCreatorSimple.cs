using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.FaceBasedObjects;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails
{
    /// <summary>
    /// Places details (face-hosted family instances) on a vertical face of members, in a row
    /// along the member: TotalAmount of them, the first BottomStartOffset from the origin point,
    /// then every DistanceSpacing, as far as the member reaches. Studs take the face on the side
    /// DefaultStudSide names, horizontal members (plates) the face DefaultPlateSide names.
    /// </summary>
    public class AdditionalDetailsCreatorSimple
    {
        private readonly Document _doc;
        private readonly DetailOnVerticalConfig _config;

        public AdditionalDetailsCreatorSimple(Document doc, DetailOnVerticalConfig config)
        {
            _doc = doc;
            _config = config;
        }

        /// <summary>
        /// All members get their details in one transaction. Without a detail type in the
        /// document nothing is placed; a member without a location line or a fitting face is
        /// skipped.
        /// </summary>
        public void Create(List<FamilyInstance> studs)
        {
            var symbol = _config.GetSymbol(_doc, 0);
            if (symbol == null)
                return;

            var t = new Transaction(_doc, "Add Details");
            t.Start();
            foreach (var stud in studs)
            {
                var line = stud.GetLocationCurveLine();
                var face = line == null ? null : GetFace(stud, line);
                if (face == null)
                    continue;

                foreach (var point in GetInsertPoints(line, face))
                {
                    var onFace = ProjectionUtils.PointProjectionOnPlane(Plane.CreateByNormalAndOrigin(face.FaceNormal, face.Origin), point);
                    var detail = _doc.Create.NewFamilyInstance(face, onFace, line.Direction, symbol);
                    if (Math.Abs(_config.RotateAngle) > 1e-9)
                        ElementTransformUtils.RotateElement(_doc, detail.Id, Line.CreateBound(onFace, onFace + face.FaceNormal), _config.RotateAngle);
                }
            }
            t.Commit();
        }

        /// <summary>
        /// The member's vertical face turned most towards the chosen side.
        /// </summary>
        private PlanarFace GetFace(FamilyInstance stud, Line line)
        {
            var side = GetSide(stud, line);
            return SolidUtilities.GetSolids(stud)
                .SelectMany(x => x.Faces.OfType<PlanarFace>())
                .Where(x => Math.Abs(x.FaceNormal.Z) < 1e-6 && x.FaceNormal.DotProduct(side) > 1e-6)
                .OrderByDescending(x => x.FaceNormal.DotProduct(side))
                .FirstOrDefault();
        }

        /// <summary>
        /// A vertical member (stud) takes its own left or right (its hand orientation) or that of
        /// its frame; a horizontal one the exterior (the frame's normal, else the member's facing)
        /// or the interior.
        /// </summary>
        private XYZ GetSide(FamilyInstance stud, Line line)
        {
            var frameVectors = WallAndFrames.FindByMember(_doc, stud.Id)?.FrameHost.Fv;
            if (Math.Abs(line.Direction.Z) > 0.7)
            {
                switch (_config.DefaultStudSide)
                {
                    case OffsetFromType.FromFrameLeft:
                        return (frameVectors?.LeftToRight ?? stud.HandOrientation).Negate();
                    case OffsetFromType.FromFrameRight:
                        return frameVectors?.LeftToRight ?? stud.HandOrientation;
                    case OffsetFromType.FromRight:
                        return stud.HandOrientation;
                    default:
                        return stud.HandOrientation.Negate();
                }
            }

            var exterior = frameVectors?.Normal ?? stud.FacingOrientation;
            return _config.DefaultPlateSide == InsertLocation.Interior ? exterior.Negate() : exterior;
        }

        /// <summary>
        /// The points of the row along the member's line, from the chosen origin point (from both
        /// ends for StartAndEndPoint). This creator gets no picked point, so the end nearer the
        /// picked point is the start.
        /// </summary>
        private List<XYZ> GetInsertPoints(Line line, PlanarFace face)
        {
            var direction = line.Direction;
            var start = line.GetEndPoint(0);
            var end = line.GetEndPoint(1);
            if (_config.DefaultOriginPointType.IsOnPointOnFace())
            {
                // The face's own extent along the member replaces the line's ends.
                var along = face.EdgeLoops.Cast<EdgeArray>().SelectMany(x => x.Cast<Edge>())
                    .Select(x => direction.DotProduct(x.AsCurve().GetEndPoint(0) - start)).ToList();
                end = start + direction * along.Max();
                start = start + direction * along.Min();
            }

            var length = start.DistanceTo(end);
            var offsets = Enumerable.Range(0, Math.Max(0, _config.TotalAmount))
                .Select(i => _config.BottomStartOffset + i * _config.DistanceSpacing)
                .Where(x => x <= length + 1e-9)
                .ToList();

            var points = new List<XYZ>();
            var origin = _config.DefaultOriginPointType;
            if (origin.IsOnStart() || origin == OriginPointType.StartEndPointCloserToPickedPoint || origin == OriginPointType.StartAndEndPoint)
                points.AddRange(offsets.Select(x => start + direction * x));
            if (origin.IsOnEnd() || origin == OriginPointType.StartAndEndPoint)
                points.AddRange(offsets.Select(x => end - direction * x));
            return points.Distinct(new EvmeVik.Geometry.Comparers.PointEqualityComparer()).ToList();
        }
    }
}
