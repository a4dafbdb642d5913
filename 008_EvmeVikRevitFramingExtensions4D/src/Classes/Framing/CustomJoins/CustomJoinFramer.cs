/*
 * Builds the framing beams for one custom-configured wall end. It resets the end segment's beams,
 * finds a start point and frame axes at the start of the profile curve, and asks a
 * CustomJoinAnalyzer to lay out the join items. It then adds one beam per item through
 * FrameEndsUpdater, numbering them in the order the analyzer yields them. The shared
 * WallFramingManager supplies frame info, the datum plane and protection bounds. After the loop
 * the segment's build-in-place and link-to-wall parameters are set.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.Creation.Revit;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataManagers;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile.ArcModel;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.Frame;
using Ac.ProgressBar;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins
{
	public class CustomJoinFramer
	{
		private readonly WallFramingManager _wallFramingManager;

		public CustomJoinFramer(WallFramingManager wallFramingManager)
		{
			_wallFramingManager = wallFramingManager;
		}

		public void UpdateSideProfileBeams(FramingHost frameHost, Document doc, EndFrameSegment segment, Level l,
			TotalFrame totalWallFrame)
		{
			var newlyCreatedBeamsInWallConnection = new List<Element>();
			// A segment without a profile curve is left untouched: no beams are removed or added.
			if (segment?.ProfileCurve != null)
			{
				// Cancellation is checked before any beams are removed, so a cancelled run leaves
				// this end as it was.
				if (Progress.IsShown
				    && Progress.WasTerminatedByUser)
					return;
				var offsetIntoWall = false;
				Line reverseOrientedProfileCurve = null;
				double offset;
				XYZ xDir;
				offset = totalWallFrame.GetSideOffset(segment.Side);
				// The left side takes the start-to-end direction and the other side the reverse.
				// This xDir is only the input to FrameVectorsAtPoint and is replaced by its result
				// below.
				if (segment.Side == FrameSide.Left)
				{
					xDir = totalWallFrame.CommonWallFrameInfo.StartToEndDirection.GetXYZ();
				}
				else
				{
					xDir = totalWallFrame.CommonWallFrameInfo.EndToStartDirection.GetXYZ();
				}

                Element newlyCreatedOneFrame = null;
                XYZ existingStart =  segment.ProfileCurve.GetStartPoint();
                int orderIndex = 0;
				UtilsWallPlus.RemoveAddSegmentFramingBeams(
					 segment, FrameEndTypeUtils.GetTotalBeamCount(segment), doc);

				var jamb = _wallFramingManager.Frame.CommonWallFrameInfo.FrameV.Normal;
				var newVectors = FrameVectorsAtPoint.GetVectorsAtPointWhenConnectedToOtherFrame(frameHost,
					existingStart, xDir, jamb);
				// The returned axes are swapped on purpose here: YVector becomes xDir and XVector
				// becomes the jamb direction.
				xDir = newVectors.YVector;
				jamb = newVectors.XVector;
				var height = new FrameEndsCalculator(_wallFramingManager).GetSideFamilySymbolOffset(segment.Side);
				// The point moves along xDir by the side offset and back by the family symbol
				// height. For example, an offset of 0.5 and a height of 0.2 give a net shift of
				// 0.3 along xDir.
				XYZ point = existingStart + xDir * offset +
				            xDir.Negate() * (height);
				CustomJoinAnalyzer joinAnalyzer = new(segment.ConnectionConfig.CustomConnection, _wallFramingManager);
                foreach (var item in joinAnalyzer
					.AnalyzeEnd(point, xDir, jamb, segment.GetWallEnd(_wallFramingManager.FrameHost.ParentHost as Wall)))
				{
					// The item's translation is projected onto xDir and given the same
					// offset-minus-height shift as the point. For example, a projection of 0.1, a
					// height of 0.2 and an offset of 0.5 give 0.4.
					var translatedOffset = xDir.DotProduct(item.TranslationFromZeroXAxis) - height + offset;
					var refDirc = XYZ.BasisX;
					// Unrotated items keep BasisX as their reference. A rotated item uses the
					// negated external-to-connection axis only when it sits near the connected
					// wall in the steel tool; otherwise it uses the negated jamb.
					if (item.Item.JoinItemDefinition.Rotate90)
					{
						if (JoinItemRotatedPositionTypeUtils.IsPositionNearConnectedWall(item.Item.JoinItemDefinition.RotatedPosition) && GLOBAL_STATE.IsSteelTool())
						{
							refDirc = joinAnalyzer.ExternalToConnectionAxis.Negate();
						}
						else
						{
							refDirc = jamb.Negate();
						}
					}

                    FrameEndsUpdater.AddBeamMaybe( _wallFramingManager.DatumPlane, frameHost, doc, segment, item.Symbol.Symbol, l,
						totalWallFrame, newlyCreatedBeamsInWallConnection, ref reverseOrientedProfileCurve,
						xDir, translatedOffset, ref newlyCreatedOneFrame,
						orderIndex, offsetIntoWall, _wallFramingManager.ProtectionBounds, item.Item, item, null,
						item.TranslationFromXAxisToYAxis,
						refDirc);
					// The index follows the analyzer's item order and is passed to AddBeamMaybe so
					// that each beam gets its own position in the segment.
					orderIndex++;
				}

				// Runs once after the loop, even when the analyzer yields no items.
				FrameEndsUpdater.SetBuildInPlaceAnLinkToWallParameters(
					segment, doc);
			}
		}
	}
}
