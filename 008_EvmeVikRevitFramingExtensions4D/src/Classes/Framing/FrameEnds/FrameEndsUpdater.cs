using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingExtensions4D.Classes.Bounding;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds
{
    public static class FrameEndsUpdater
    {
        /// <summary>
        /// Places the member of the end's slot orderIndex along the end's profile curve brought
        /// onto the datum plane (kept, turned top to bottom, in reverseOrientedProfileCurve),
        /// moved translatedOffset along xDir and across the wall by the translation; a given line
        /// is taken as it is. The slot's member is moved and retyped when it exists, else created
        /// and added to the frame. A member standing in a protection bound (an opening) is not
        /// placed, and the slot's member is deleted.
        /// </summary>
        public static void AddBeamMaybe(Plane datumPlane, FramingHost frameHost, Document doc, EndFrameSegment segment,
            FamilySymbol symbol, Level level, TotalFrame totalWallFrame, List<Element> newlyCreatedBeams,
            ref Line reverseOrientedProfileCurve, XYZ xDir, double translatedOffset, ref Element newlyCreatedOneFrame,
            int orderIndex, bool offsetIntoWall, List<BoundingBoxXYZ> protectionBounds, CustomJoinItemWithType joinItem,
            CustomJoinAnalyzedItem analyzedItem, Line line, XYZ translationFromXAxisToYAxis, XYZ referenceDirection)
        {
            if (reverseOrientedProfileCurve == null)
                reverseOrientedProfileCurve = (Line)datumPlane.PushCurveOnPlane(segment.ProfileCurve.GetLine()).CreateReversed();
            if (line == null)
            {
                var move = xDir * translatedOffset + translationFromXAxisToYAxis;
                line = Line.CreateBound(reverseOrientedProfileCurve.GetEndPoint(0) + move, reverseOrientedProfileCurve.GetEndPoint(1) + move);
            }

            var existing = doc.GetElement(segment.StudUniqueIds[orderIndex]) as FamilyInstance;
            var middle = (line.GetEndPoint(0) + line.GetEndPoint(1)) / 2;
            if (protectionBounds.Any(x => FrameBoxes.Contains(x, middle)))
            {
                if (existing != null)
                    doc.Delete(existing.Id);
                segment.StudUniqueIds[orderIndex] = "";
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
            segment.StudUniqueIds[orderIndex] = beam.UniqueId;
            totalWallFrame.FrameBeamIds.Add(beam.Id);
            newlyCreatedBeams.Add(beam);
            newlyCreatedOneFrame = beam;
        }

        /// <summary>
        /// Marks the end's members with whether they follow the connected wall ("Link To Wall",
        /// Yes or No). The end's join holds no build-in-place choice, so none is written.
        /// </summary>
        public static void SetBuildInPlaceAnLinkToWallParameters(EndFrameSegment segment, Document doc)
        {
            foreach (var beam in segment.StudUniqueIds.Where(x => !string.IsNullOrEmpty(x)).Select(doc.GetElement).Where(x => x != null))
                FramingParameterUtils.SetParameterValue(beam, "Link To Wall", segment.ConnectionConfig.LinkToWall ? "Yes" : "No");
        }
    }
}
