/*
 * Builds the beams of one custom T-join from its center segment. A segment that crosses an opening
 * box is cleared instead. Otherwise its beams are reset to the definition's total count, and the
 * segment and the connecting wall's core curve are optionally pushed onto a layer-gap split plane.
 * The method then derives frame directions at the segment start and places one beam per item from
 * CustomJoinAnalyzer.AnalyzeT through TJoinUpdater.AddBeamMaybe. Straight and arc host walls
 * choose their directions differently. It returns true only when the user cancels through the
 * progress display.
 */
using System.Collections.Generic;
using System.Windows;
using EvmeVik.BimCore;
using EvmeVik.CompoundStructureExtensions.Utilities;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Revit.Extentions;
using EvmeVik.Revit.Extentions.Calculate.Intersections;
using EvmeVik.Revit.FramingExtensions4D.Classes.Bounding;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.Creation.Revit;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataManagers;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds.T;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile.ArcModel;
using EvmeVik.Revit.FramingExtensions4D.Classes.Split;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.Frame;
using Ac.ProgressBar;
using Autodesk.Revit.DB;
using MessageBox = System.Windows.MessageBox;
using View = Autodesk.Revit.DB.View;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins
{
	public class CustomTJoinFramer
	{
		public bool CreateUpdate(FramingHost frameHost, Document doc,
			TotalFrame totalWallFrame, TJoinInfo tJoinInfo, Level l, List<OrientedXYZBox> openingBoxes,
			HostObjectProfileInLayer currentWallProfile, SegmentSplitInfo layerGapAsTJoin )
		{
			try
			{
                var verticalFrameSegment = tJoinInfo.CenterSegment;
                var currentSegment = verticalFrameSegment;
                // Without a center segment or profile curve, nothing changes and false is
                // returned.
                if (currentSegment?.ProfileCurve == null)
                {
                    return false;
                }
                // When the segment line crosses any opening box, every beam on it is removed and
                // no new beams are placed.
                if (OrientedXyzBoxUtils.IsLineIntersectingBoxes(
                        currentSegment.ProfileCurve.GetLine(), openingBoxes, true))
                {
                    currentSegment.ProfileCurve.RemoveAllBeams( doc);
                    return false;
                }
                int orderIndex = 0;
                // The total beam count comes from the custom connection definition and sizes the
                // segment's beam list before placement.
                int totalBeamCount = tJoinInfo.ConnectionConfig.CustomConnection.Definition.GetTotalBeamCount();

                    UtilsWallPlus.RemoveAddSegmentFramingBeams( currentSegment, totalBeamCount, doc);
                    // When a layer gap acts as the T-join, the segment curve is first pushed onto
                    // the split plane, so the start and end points read below lie on it.
                    if (layerGapAsTJoin?.SplitPlane != null)
                    {
                        currentSegment.ProfileCurve.SetCurve(
                            layerGapAsTJoin.SplitPlane.PushCurveOnPlane(currentSegment.ProfileCurve.GetCurve()));
                    }

                    var segmentExistingStart =  currentSegment.ProfileCurve.GetStartPoint();
                    var segmentExistingEnd =  currentSegment.ProfileCurve.GetEndPoint();
                    double splitOffset;
                    // This gets the connecting wall's core-layer curve and offset. A layer gap
                    // overrides the offset and pushes the curve onto the same split plane, so both
                    // curves share one plane.
                    var posedCurve =
                        HostObjectProfileUtilities.GetCoreLayerCurve(tJoinInfo.GetConnectorWall(doc), out splitOffset);
                    if (layerGapAsTJoin != null)
                    {
                        splitOffset = layerGapAsTJoin.SplitOffset;
                        if (layerGapAsTJoin.SplitPlane != null)
                            posedCurve = layerGapAsTJoin.SplitPlane
                                .PushCurveOnPlane(posedCurve);
                    }

                    TJoinUpdater.GetPuschVectors(frameHost, totalWallFrame, segmentExistingStart, posedCurve,
                        out var verticalSegmentDirection,    out var fv);

                    var jamb = frameHost.Fv.Normal;
                    // On a straight host wall the direction snaps to the frame's left-to-right
                    // axis or its negation, picked by the side that fv crossed with Z points to,
                    // and the jamb stays the frame normal. On an arc wall the jamb becomes fv and
                    // the pushed direction is kept.
                    if (frameHost.ParentHost.GetLocationCurveCurve() as Arc == null)
                    {
                        if (fv.CrossProduct(XYZ.BasisZ).IsVectorPointingToSide(frameHost.Fv.LeftToRight, 0))
                            verticalSegmentDirection = frameHost.Fv.LeftToRight;
                        else
                        {
                            verticalSegmentDirection = frameHost.Fv.LeftToRight.Negate();
                        }
                    }
                    else
                    {
                        jamb = fv;
                    }

                    // A cancel at this point returns true after the segment's beams have already
                    // been reset at the top of the method.
                    if (Progress.IsShown
                        && Progress.WasTerminatedByUser)
                        return true;
                    // The current layer width goes to both the analyzer and AddBeamMaybe.
                    var width = currentWallProfile.GetCurrentLayerWidth();
                    // The point moves back half the split offset against the segment direction.
                    // For example, a split offset of 0.4 moves it 0.2.
                    XYZ point = segmentExistingStart +
                                verticalSegmentDirection.Negate() * (splitOffset) /
                                2;
                    CustomJoinAnalyzer joinAnalyzer = new(tJoinInfo.ConnectionConfig.CustomConnection, width,
                        doc);
                    foreach (var item in joinAnalyzer
                                 .AnalyzeT(point, verticalSegmentDirection, jamb, fv, splitOffset)
                            )
                    {
                        // Both points begin at the item's position, which is the point plus its
                        // two translations. They are passed by reference to AddBeamMaybe together
                        // with their projections onto the profile plane.
                        var p1 = point.Add(item.TranslationFromZeroXAxis).Add(item.TranslationFromXAxisToYAxis);
                        var p2 = point.Add(item.TranslationFromZeroXAxis).Add(item.TranslationFromXAxisToYAxis);
                        // The reference direction is the frame's left-to-right axis on straight
                        // walls and the segment direction on arc walls.
                        XYZ refDir = totalWallFrame.CommonWallFrameInfo.FrameV.LeftToRight;
                        if (frameHost.ParentHost.GetLocationCurveCurve() as Arc != null)
                        {
                            refDir = verticalSegmentDirection;
                        }

                        // The reference vector is fv, except in the wood tool, which uses the
                        // negated frame normal.
                        XYZ refPoint = fv;
                        if (GLOBAL_STATE.IsWoodTool())
                        {
                            refPoint = frameHost.Fv.Normal.Negate();
                        }

                    TJoinUpdater.AddBeamMaybe( frameHost, openingBoxes, 
                            frameHost.ParentHost as Wall,
                            doc, 
                            totalWallFrame, item.Symbol.Symbol, l, verticalFrameSegment, orderIndex, ref p1, ref p2,
                            tJoinInfo, width, splitOffset, null,
                            currentWallProfile.ProfilePlane.PointProjectionOnPlane(p1),
                            currentWallProfile.ProfilePlane.PointProjectionOnPlane(p2),
                            refDir, fv, item, refPoint);
                        orderIndex++;
                    }
            }
            catch { }

			// This line is reached after the loop completes or after an exception is caught; both
			// cases return false.
			return false;
		}
    }
}
