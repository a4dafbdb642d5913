/*
 * Builds the line along which an additional framing element sits between a start and an end
 * segment, then runs a nogging updater that places beams on it. GetInsertLine picks the geometry
 * by AddType. Vertical and diagonal elements intersect offset cutting lines with the two segment
 * lines. Horizontal ones go through GetHorizontalAdditionalInsertLine, which measures from
 * GetMeasureBasePoint and corrects the distance for slope. When CreateUpdate gets no line, it
 * removes the segment's beams.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingIntegration;
using EvmeVik.Revit.Extentions.Calculate.Intersections;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Bracing.Brace;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WindowsExtentions.Other;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Comparers;
using EvmeVik.SplitExtentions.Controller;
using EvmeVik.ElementUtils;
using EvmeVik.Utilities;

using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Horizontal
{
	public class AdditionalHorizontalLongNoggingsCreator
	{
		private readonly TotalFrame _currentWallFrame;
		private readonly Document _doc;
		private readonly FramingHost _currentHostObject;
		/// <summary>
		/// Opening boxes handed unchanged to the updater that CreateUpdate creates.
		/// </summary>
		private readonly List<OrientedXYZBox> _openingBoxes;

		private readonly WallFramingManager _frameManager;

		public AdditionalHorizontalLongNoggingsCreator( TotalFrame currentWallFrame, FramingHost currentHostObject, WallFramingManager frameManager, List<OrientedXYZBox> openingBoxes )
		{
			_currentWallFrame = currentWallFrame;
			_currentHostObject = currentHostObject;
			// The document is read from the host, so a null host makes the constructor throw.
			_doc = _currentHostObject.Document;
			_openingBoxes = openingBoxes;
			_frameManager = frameManager;
		}

		/// <summary>
		/// Runs the full overload with the constructor's manager unless the shown progress was
		/// terminated by the user; exceptions are caught here and not rethrown.
		/// </summary>
		public void CreateUpdate( AdditionalElementCreateData currentSegment, AdditionalElementCreateData mainGroupSegment, int number )
		{
			try
			{
				if ( Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser )
				{
					return;
				}
				CreateUpdate( currentSegment, mainGroupSegment, number, _frameManager );
			}
			catch
			{
			}
		}

		/// <summary>
		/// A null insert line sends control to the else branch, which clears the beams of the
		/// created segment's profile curve. The termination check sits between computing the line
		/// and the calls that act on the segment.
		/// </summary>
		public void CreateUpdate( AdditionalElementCreateData currentSegment, AdditionalElementCreateData mainGroupSegment, int number, WallFramingManager frameManager )
		{
			try
			{
				Line insertLine = GetInsertLine( currentSegment, frameManager );
				if ( insertLine != null )
				{
					if ( Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser )
					{
						return;
					}

					HorizontalAdditionalNoggingCustomUpdater.InitAdditionalIfEmpty( currentSegment, insertLine, frameManager.Frame, true );

					// The beam count comes from the main group's nogging block definition, not
					// from the current segment's settings.
					UtilsWallPlus.RemoveAddSegmentFramingBeams( currentSegment.CreatedSegment.ProfileCurve, mainGroupSegment.NoggingSettings.Block.Block.Definition.GetTotalBeamCount(), _doc );

					Level lvl = currentSegment.StartSegment.SegmentBeam.GetLevel();

					// Note the order: the end segment's beam is passed before the start segment's
					// beam.
					HorizontalAdditionalNoggingCustomUpdater beamCreatorHelper = new HorizontalAdditionalNoggingCustomUpdater(
						 frameManager,
						 _doc,
						 mainGroupSegment.NoggingSettings,
						 lvl,
						 _openingBoxes,
						 currentSegment.EndSegment.SegmentBeam,
						 currentSegment.StartSegment.SegmentBeam );

					beamCreatorHelper.CreateUpdate( currentSegment, mainGroupSegment, insertLine );


				}
				else
				{
					// The null-conditional chain lets a segment without created data or a profile
					// curve pass with no effect.
					currentSegment?.CreatedSegment?.ProfileCurve?.RemoveAllBeams( _doc );
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Returns ToInternalSide only when a non-default frame host type is set and the wood tool
		/// check passes; otherwise NONE.
		/// </summary>
		public static BraceAddPossiton GetSpecificBracePossition()
		{
			BraceAddPossiton bracePossition = BraceAddPossiton.NONE;
			if ( GLOBAL_STATE.FRAME_HOST_TYPE != default( FrameHostType ) && GLOBAL_STATE.IsWoodTool() )
			{
				bracePossition = BraceAddPossiton.ToInternalSide;
			}

			return bracePossition;
		}



		/// <summary>
		/// An AddType other than the three handled, a missing intersection point or an exception
		/// gives null.
		/// </summary>
		public static Line GetInsertLine( AdditionalElementCreateData createData, WallFramingManager frameManager )
		{
			try
			{
				if ( createData.AddType == AdditionalElementType.Vertical )
				{
					XYZ pt = createData.MeasureFromSegment.SegmentLine.GetEndPoint( 0 );
					// The 2D vector from the measure segment's first endpoint to the picked start
					// point tells on which side of the measure segment the element lies along the
					// wall.
					XYZ UNDEFINED_3D_VEC = pt.Get2DVector( createData.StartSegment.PickedSegmentPoint );
					XYZ vectorForInsert;
					// A positive dot product sends the offset start-to-end, and zero or negative
					// sends it end-to-start; e.g. 0.4 picks StartToEnd and -0.4 picks EndToStart.
					if ( UNDEFINED_3D_VEC.DotProduct( frameManager.Frame.CommonWallFrameInfo.StartToEndDirection.GetXYZ() ) > 0 )
					{
						vectorForInsert = frameManager.Frame.CommonWallFrameInfo.StartToEndDirection.GetXYZ();

					}
					else
					{
						vectorForInsert = frameManager.Frame.CommonWallFrameInfo.EndToStartDirection.GetXYZ();
					}
					Line l1 = LineUtils.NewLineUnbound( pt + vectorForInsert * createData.DistanceFromMeasureSegment, XYZ.BasisZ );
					XYZ insertPt1 = IntersectionUtils.GetCurvesIntersectionPoint( createData.StartSegment.SegmentLine, l1 );

					// The second cut uses a vertical line through the first point, so both ends
					// share one plan position and the result is vertical.
					l1 = LineUtils.NewLineUnbound( insertPt1, XYZ.BasisZ );
					XYZ insertPt2 = IntersectionUtils.GetCurvesIntersectionPoint( createData.EndSegment.SegmentLine, l1 );

					if ( insertPt1 != null && insertPt2 != null )
					{
						return LineUtils.NewLineBound( insertPt1, insertPt2 );
					}
				}
				else if ( createData.AddType == AdditionalElementType.Horizontal )
				{
					return GetHorizontalAdditionalInsertLine( createData, createData, frameManager );
				}
				else if ( createData.AddType == AdditionalElementType.Diagonal )
				{
					XYZ vectorForMeasure = frameManager.Frame.CommonWallFrameInfo.StartToEndDirection.GetXYZ();
					XYZ vectorForIntersection = frameManager.Frame.CommonWallFrameInfo.StartToEndDirection.GetXYZ();

					XYZ UNDEFINED_3D_VEC;

					// With a vertical measure segment, the offset runs along the wall by the same
					// side rule and the cutting lines are vertical. Otherwise the offset runs up
					// or down and the cutting lines run start-to-end.
					if ( createData.MeasureFromSegment.SegmentLine.IsVertical() )
					{
						UNDEFINED_3D_VEC = createData.MeasureFromSegment.SegmentLine.GetEndPoint( 0 ).Get2DVector( createData.StartSegment.PickedSegmentPoint );

						if ( UNDEFINED_3D_VEC.DotProduct( frameManager.Frame.CommonWallFrameInfo.StartToEndDirection.GetXYZ() ) > 0 )
						{
							UNDEFINED_3D_VEC = frameManager.Frame.CommonWallFrameInfo.StartToEndDirection.GetXYZ();
						}
						else
						{
							UNDEFINED_3D_VEC = frameManager.Frame.CommonWallFrameInfo.EndToStartDirection.GetXYZ();
						}

						vectorForIntersection = XYZ.BasisZ;
					}
					else
					{
						// The offset goes up when the picked start point is higher than the
						// measure segment's picked point; equal heights go down.
						if ( createData.StartSegment.PickedSegmentPoint.Z > createData.MeasureFromSegment.PickedSegmentPoint.Z )
						{
							UNDEFINED_3D_VEC = XYZ.BasisZ;
						}
						else
						{
							UNDEFINED_3D_VEC = XYZ.BasisZ.Negate();
						}
					}
					XYZ pt = createData.MeasureFromSegment.SegmentLine.GetEndPoint( 0 );
					Line l1 = LineUtils.NewLineUnbound( pt + UNDEFINED_3D_VEC * createData.DistanceFromMeasureSegment, vectorForIntersection );

					XYZ insertPt1 = IntersectionUtils.GetCurvesIntersectionPoint( createData.StartSegment.SegmentLine, l1 );

					// The end uses DistanceFromMeasureSegment2 while the start used
					// DistanceFromMeasureSegment, so the two ends can sit at different offsets.
					l1 = LineUtils.NewLineUnbound( pt + UNDEFINED_3D_VEC * createData.DistanceFromMeasureSegment2, vectorForIntersection );
					XYZ insertPt2 = IntersectionUtils.GetCurvesIntersectionPoint( createData.EndSegment.SegmentLine, l1 );

					if ( insertPt1 != null && insertPt2 != null )
					{
						return LineUtils.NewLineBound( insertPt1, insertPt2 );
					}
				}
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Only horizontal main data yields a line; geometry, base point and end offsets come from
		/// the main group, while the current group supplies just its DistanceFromMeasureSegment.
		/// </summary>
		public static Line GetHorizontalAdditionalInsertLine( AdditionalElementCreateData mainGroupSegment,
			AdditionalElementCreateData currentGroupSegment, WallFramingManager frameManager )
		{
			try
			{
				if ( mainGroupSegment.AddType == AdditionalElementType.Horizontal )
				{
					Line curveBelow = mainGroupSegment.StartSegment.SegmentLine;
					Line curveAbove = mainGroupSegment.EndSegment.SegmentLine;
					// Missing segment lines are refreshed from their beams through the frame's
					// document before use.
					if ( curveBelow == null )
					{
						mainGroupSegment.StartSegment.GetSegmentBeamAndRefreshInfo( frameManager.FrameHost.Document, frameManager );
						curveBelow = mainGroupSegment.StartSegment.SegmentLine;
					}

					if ( curveAbove == null )
					{
						mainGroupSegment.EndSegment.GetSegmentBeamAndRefreshInfo( frameManager.FrameHost.Document, frameManager );
						curveAbove = mainGroupSegment.EndSegment.SegmentLine;
					}


					XYZ vectorForMeasure;
					XYZ refPt = GetMeasureBasePoint( out vectorForMeasure, mainGroupSegment, frameManager.Frame.CommonWallFrameInfo.FrameV.BottomToTop, frameManager.Frame );
					double measureToDelta = mainGroupSegment.GetMeasureToDeltaInVector( frameManager.FrameHost.Document, frameManager.Frame );
					double distance = mainGroupSegment.GetDistanceFromMeasureSegment( frameManager.Frame.CommonWallFrameInfo.FrameHostSlope, frameManager.FrameHostProfile.GetCurrentLayerWidth(), currentGroupSegment.DistanceFromMeasureSegment );
					distance = RecalculateAppliedOffsetIfNotRotateBySlope( distance, frameManager.Frame, mainGroupSegment.NoggingSettings, frameManager.FrameHost.Document ) + measureToDelta;
					Line l1 = LineUtils.NewLineUnbound( refPt + vectorForMeasure * distance, frameManager.Frame.CommonWallFrameInfo.StartToEndDirection.GetXYZ() );

					XYZ insertPt1 = IntersectionUtils.GetCurvesIntersectionPoint( curveBelow, l1 );
					XYZ insertPt2 = IntersectionUtils.GetCurvesIntersectionPoint( curveAbove, l1 );

					if ( insertPt1 != null && insertPt2 != null )
					{
						// The bound line between the two cuts is extended by the main group's
						// StartOffset and EndOffset.
						return LineUtils.NewLineBound( insertPt1, insertPt2 ).LengthenLine( mainGroupSegment.StartOffset, mainGroupSegment.EndOffset );
					}
				}
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Null settings return the offset unchanged. Otherwise the offset is recalculated by the
		/// array's calculation type for the host slope. It is then increased by a slope-dependent
		/// extra taken from the nogging block's custom join dimension. An exception midway returns
		/// the value reached so far.
		/// </summary>
		public static double RecalculateAppliedOffsetIfNotRotateBySlope( double appliedOffset,
			TotalFrame frame, NoggingSettings settings, Document doc )
		{
			try
			{
				if ( settings != null )
				{
					double dim = 0;
					CustomJoinDimensionAnalyzer customJoinDimensionAnalyzer = new CustomJoinDimensionAnalyzer( settings.Block?.Block, frame.GetCurrentLayerWidth(), doc );
					dim = customJoinDimensionAnalyzer.GetCustomDimension( frame.CommonWallFrameInfo.FrameV.BottomToTop, frame.CommonWallFrameInfo.FrameV.Normal );

					appliedOffset = settings.Settings.Array1.RecalculateOffsetByCalculationType( appliedOffset, frame.CommonWallFrameInfo.FrameHostSlope );
					appliedOffset += settings.Settings.Array1.GetAdditionalOffsetBySlope( frame.CommonWallFrameInfo.FrameHostSlope, dim );
				}
			}
			catch
			{
			}

			return appliedOffset;
		}

		/// <summary>
		/// Returns the point an offset is measured from, and through the out parameter the push
		/// direction: top-to-bottom when the array runs from the top, bottom-to-top otherwise. It
		/// keeps either the start or the end segment line's extreme endpoint and shifts it by half
		/// that beam's flange. There is no try block, so exceptions reach the caller.
		/// </summary>
		public static XYZ GetMeasureBasePoint( out XYZ pushFromMeasureSegmentVec, AdditionalElementCreateData createData, XYZ bottomToTopVec, TotalFrame totalWallFrame )
		{
			XYZ refPt;
			List<EndPoint> ptsLower = new List<Curve>() { createData.StartSegment.SegmentLine }.GetEndPointsWithIndex();
			List<EndPoint> ptsUpper = new List<Curve>() { createData.EndSegment.SegmentLine }.GetEndPointsWithIndex();
			if ( createData.NoggingSettings.Settings.Array1.ArrayDirection.IsFromTop() )
			{
				pushFromMeasureSegmentVec = bottomToTopVec.Negate();

				XYZ_ByDirectionComparer comparer = new XYZ_ByDirectionComparer( bottomToTopVec );
				// Ordering by the comparer and taking the last element gives each line's endpoint
				// furthest along bottom-to-top.
				EndPoint upperPoint = ptsLower.OrderBy( x => x.Point, comparer ).LastOrDefault();
				EndPoint lowerPoint = ptsUpper.OrderBy( x => x.Point, comparer ).LastOrDefault();

				// With FromHigherElementInPairFromTop, the start segment's point is used when
				// IsGreater finds it above the end segment's, e.g. start top 3000 against end top
				// 2800. Any other from-top direction inverts this choice.
				if ( comparer.IsGreater( upperPoint.Point, lowerPoint.Point ) != ( createData.NoggingSettings.Settings.Array1.ArrayDirection == ArrayFromTopBottom.FromHigherElementInPairFromTop ) )
				{
					refPt = lowerPoint.Point;
					double offsetCurrent = FramingParameterUtils.GetEndFlange( createData.EndSegment.SegmentBeam );
					if ( !createData.EndSegment.SegmentBeam.IsEndRotateBySlope() )
					{
						// When the beam end is not rotated by slope, the flange is divided by the
						// slope cosine: a flange of 50 at 60° gives 100, so the point moves 50
						// along bottom-to-top.
						offsetCurrent /= totalWallFrame.CommonWallFrameInfo.FrameHostSlope.SafeCos();
					}

					refPt += bottomToTopVec * offsetCurrent / 2.0;

				}
				else
				{
					refPt = upperPoint.Point;
					double offsetCurrent = FramingParameterUtils.GetEndFlange( createData.StartSegment.SegmentBeam );
					if ( !createData.StartSegment.SegmentBeam.IsEndRotateBySlope() )
					{
						offsetCurrent /= totalWallFrame.CommonWallFrameInfo.FrameHostSlope.SafeCos();
					}

					refPt += bottomToTopVec * offsetCurrent / 2.0;
				}
			}
			else
			{
				pushFromMeasureSegmentVec = bottomToTopVec;

				// The negated comparer makes the last element each line's lowest endpoint.
				XYZ_ByDirectionComparer comparer = new XYZ_ByDirectionComparer( bottomToTopVec.Negate() );
				EndPoint upperPoint = ptsLower.OrderBy( x => x.Point, comparer ).LastOrDefault();
				EndPoint lowerPoint = ptsUpper.OrderBy( x => x.Point, comparer ).LastOrDefault();

				// With FromHigherElementInPairFromBottom, the start segment's point is used when
				// IsGreater finds it lower than the end segment's; other directions invert this.
				if ( comparer.IsGreater( upperPoint.Point, lowerPoint.Point ) != ( createData.NoggingSettings.Settings.Array1.ArrayDirection == ArrayFromTopBottom.FromHigherElementInPairFromBottom ) )
				{
					// The start flange and start slope rotation apply here, and the point moves
					// against bottom-to-top by half the value.
					double offsetCurrent = FramingParameterUtils.GetStartFlange( createData.EndSegment.SegmentBeam );
					if ( !createData.EndSegment.SegmentBeam.IsStartRotateBySlope() )
					{
						offsetCurrent /= totalWallFrame.CommonWallFrameInfo.FrameHostSlope.SafeCos();
					}

					refPt = lowerPoint.Point;
					refPt += bottomToTopVec.Negate() * offsetCurrent / 2.0;

				}
				else
				{
					double offsetCurrent = FramingParameterUtils.GetStartFlange( createData.StartSegment.SegmentBeam );
					if ( !createData.StartSegment.SegmentBeam.IsStartRotateBySlope() )
					{
						offsetCurrent /= totalWallFrame.CommonWallFrameInfo.FrameHostSlope.SafeCos();
					}

					refPt = upperPoint.Point;
					refPt += bottomToTopVec.Negate() * offsetCurrent / 2.0;
				}
			}

			return refPt;
		}
	}
}
