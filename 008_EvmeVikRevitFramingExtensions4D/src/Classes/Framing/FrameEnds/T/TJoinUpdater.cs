using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Geometry;
using EvmeVik.Revit.Extentions.Calculate.Intersections;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile.ArcModel;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds.T
{
    public static class TJoinUpdater
    {
        /// <summary>
        /// The directions a T join is laid out by at the segment start: along this wall there
        /// (verticalSegmentDirection, left to right) and fv, level, from this wall towards the
        /// connector wall's far end (the end of its core curve farther from the start).
        /// </summary>
        public static void GetPuschVectors(FramingHost frameHost, TotalFrame totalWallFrame, XYZ segmentStart, Curve connectorCurve,
            out XYZ verticalSegmentDirection, out XYZ fv)
        {
            verticalSegmentDirection = FrameVectorsAtPoint.GetVectorsAtPointWhenConnectedToOtherFrame(frameHost, segmentStart,
                frameHost.Fv.LeftToRight, frameHost.Fv.Normal).YVector;
            XYZ start = connectorCurve.GetEndPoint(0), end = connectorCurve.GetEndPoint(1);
            var toEnd = end - start;
            bool startIsNear = Level(segmentStart - start).GetLength() <= Level(segmentStart - end).GetLength();
            fv = Level(startIsNear ? toEnd : toEnd.Negate()).Normalize();
        }

        private static XYZ Level(XYZ vector)
        {
            return new XYZ(vector.X, vector.Y, 0);
        }

        /// <summary>
        /// Places the member of the centre segment's slot orderIndex: from the projected base
        /// point (p1's on the profile plane) as high as the segment; p1 and p2 come back as the
        /// member's ends. The slot's member is moved and retyped when it exists, else created and
        /// added to the frame and the join. A member crossing an opening box is not placed, and
        /// the slot's member is deleted.
        /// </summary>
        public static void AddBeamMaybe(FramingHost frameHost, List<OrientedXYZBox> openingBoxes, Wall wall, Document doc,
            TotalFrame totalWallFrame, FamilySymbol symbol, Level level, VerticalFrameSegment segment, int orderIndex,
            ref XYZ p1, ref XYZ p2, TJoinInfo tJoinInfo, double width, double splitOffset, Line line,
            XYZ projectedP1, XYZ projectedP2, XYZ refDir, XYZ fv, CustomJoinAnalyzedItem item, XYZ refPoint)
        {
            if (line == null)
            {
                var height = segment.ProfileCurve.GetEndPoint() - segment.ProfileCurve.GetStartPoint();
                line = Line.CreateBound(projectedP1, projectedP2 + height);
            }

            p1 = line.GetEndPoint(0);
            p2 = line.GetEndPoint(1);
            var slots = segment.ProfileCurve.BeamUniqueIds;
            var existing = doc.GetElement(slots[orderIndex]) as FamilyInstance;
            if (OrientedXyzBoxUtils.IsLineIntersectingBoxes(line, openingBoxes, true))
            {
                if (existing != null)
                    doc.Delete(existing.Id);
                slots[orderIndex] = "";
                return;
            }

            if (existing != null)
            {
                existing.SetLocationCurveCurveIfCurvesDiffers(line);
                if (existing.GetTypeId() != symbol.Id)
                    existing.ChangeTypeId(symbol.Id);
                return;
            }

            if (!symbol.IsActive)
                symbol.Activate();
            var beam = doc.Create.NewFamilyInstance(line, symbol, level, StructuralType.Beam);
            slots[orderIndex] = beam.UniqueId;
            tJoinInfo.StudUniqueIds.Add(beam.UniqueId);
            totalWallFrame.FrameBeamIds.Add(beam.Id);
        }
    }
}
