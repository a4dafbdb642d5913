/*
 * Lets the user pick a line-based element and turns its position into the array offset of a
 * horizontal additional element. The picked element's location line goes to RecalculateOffset.
 * That method resolves segment lines and beams on an XML clone of the data, preferring the first
 * beam of an original vertical segment when a stud was split. It then measures from
 * GetMeasureBasePoint to the line and writes the slope-corrected result into the original
 * settings.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Nogging;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.Services.Search;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Geometry;
using EvmeVik.Utilities;
using EvmeVik.ElementUtils;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Horizontal.Service
{
	public class AdditionalHorizontalPickElementRecalculateOffset
	{
		private readonly UIDocument _uiDoc;

		/// <summary>
		/// Only Array1.Offset of this data is written; geometry is resolved on a clone.
		/// </summary>
		private readonly AdditionalElementCreateData _horElementData;
		private readonly FrameVectors _frameVectors;
		private readonly TotalFrame _frame;


		public AdditionalHorizontalPickElementRecalculateOffset( FrameVectors frameVectors, AdditionalElementCreateData horElementData, UIDocument uiDoc, TotalFrame frame )
		{
			_frameVectors = frameVectors;
			_horElementData = horElementData;
			_uiDoc = uiDoc;
			_frame = frame;
		}

		/// <summary>
		/// Выбор балки для пересчета смещения исходя из её расположения
		/// </summary>
		public void SelectElementRecalculateOffset()
		{
			try
			{
				// Nothing changes when no element comes back or anything throws.
				Element element = _uiDoc.PromptUserToSelectInModel( ObjectType.Element, new LocationLineByVectorSelectionFilter( _frameVectors.LeftToRight ),
					 FramingLocalizationUtils.GetString( "globalCaptionSelectLineBasedElement", ToolVersion.Is4DFraming ), true );

				if ( element != null )
				{
					RecalculateOffset( element.GetLocationCurveLineAsCopy() );
				}

			}
			catch
			{
			}


		}

		public void RecalculateOffset( Line line )
		{
			try
			{
				// The clone keeps the refresh below from altering the caller's segments; the beam
				// references are then reassigned from the original.
				AdditionalElementCreateData TEMP_DATA = _horElementData.CloneXML();
				// A failure while resolving leaves the clone partly updated, and the calculation
				// still continues with it.
				try
				{
					TEMP_DATA.StartSegment.SegmentBeam = _horElementData.StartSegment.SegmentBeam;
					TEMP_DATA.EndSegment.SegmentBeam = _horElementData.EndSegment.SegmentBeam;


					// If the start UID maps to an original vertical segment found again in the
					// frame, its first framing beam supplies line, beam and UID. Without a beam,
					// the line comes from the profile curve and the beam is set to null.
					VerticalFrameSegment verOriginalSegFromSplited = VerticalFreeNoggingsFromHorSplitter.GetVerticalOriginalSegmentFromSplitedStudInstaceUid( _frame, _uiDoc.Document, TEMP_DATA.StartSegment.SegmentBeamUID );
					if ( verOriginalSegFromSplited != null )
					{
						VerticalFrameSegment verSegFromResBeam = SearchInFrameUtils.FindVerticalSegmentBySegmentUid( _frame, _uiDoc.Document, verOriginalSegFromSplited.UID );

						if ( verSegFromResBeam != null )
						{
							FamilyInstance beam = verSegFromResBeam.GetFirstFramingBeam( _uiDoc.Document );

							if ( beam != null )
							{
								TEMP_DATA.StartSegment.SegmentLine = beam.GetLocationCurveLineAsCopy();
								TEMP_DATA.StartSegment.SegmentBeam = beam;
								TEMP_DATA.StartSegment.SegmentBeamUID = beam.UniqueId;
							}
							else
							{
								TEMP_DATA.StartSegment.SegmentLine = verSegFromResBeam.ProfileCurve.GetLine();
								TEMP_DATA.StartSegment.SegmentBeam = null;
							}
						}
						else
						{
							TEMP_DATA.StartSegment.GetSegmentBeamAndRefreshInfo( _uiDoc.Document, _frame, true );
						}
					}
					else
					{
						TEMP_DATA.StartSegment.GetSegmentBeamAndRefreshInfo( _uiDoc.Document, _frame, true );
					}

					// The same resolution runs for the end segment, using the original data's end
					// UID.
					verOriginalSegFromSplited = VerticalFreeNoggingsFromHorSplitter.GetVerticalOriginalSegmentFromSplitedStudInstaceUid( _frame, _uiDoc.Document, _horElementData.EndSegment.SegmentBeamUID );
					if ( verOriginalSegFromSplited != null )
					{
						VerticalFrameSegment verSegFromResBeam = SearchInFrameUtils.FindVerticalSegmentBySegmentUid( _frame, _uiDoc.Document, verOriginalSegFromSplited.UID );
						if ( verSegFromResBeam != null )
						{
							FamilyInstance beam = verSegFromResBeam.GetFirstFramingBeam( _uiDoc.Document );
							if ( beam != null )
							{
								TEMP_DATA.EndSegment.SegmentLine = beam.GetLocationCurveLineAsCopy();
								TEMP_DATA.EndSegment.SegmentBeam = beam;
								TEMP_DATA.EndSegment.SegmentBeamUID = beam.UniqueId;
							}
							else
							{
								TEMP_DATA.EndSegment.SegmentLine = verSegFromResBeam.ProfileCurve.GetLine();
								TEMP_DATA.EndSegment.SegmentBeam = null;
							}
						}
						else
						{
							TEMP_DATA.EndSegment.GetSegmentBeamAndRefreshInfo( _uiDoc.Document, _frame, true );
						}
					}
					else
					{
						TEMP_DATA.EndSegment.GetSegmentBeamAndRefreshInfo( _uiDoc.Document, _frame, true );
					}
				}
				catch
				{
				}

				XYZ UNDEFINED_3D_VEC;
				XYZ refPt = AdditionalHorizontalLongNoggingsCreator.GetMeasureBasePoint( out UNDEFINED_3D_VEC, TEMP_DATA, _frameVectors.BottomToTop, _frame );

				if ( refPt != null )
				{
					// Projecting the base point onto the unbound picked line gives its nearest
					// point. The signed distance along bottom-to-top, or top-to-bottom for arrays
					// from the top, is the raw offset.
					XYZ pt = line.MakeLineUnbound().GetPointProjected( refPt );
					double tempOffset = 0;


					tempOffset = refPt.GetDistanceInVerctorWithSign( pt, _frameVectors.BottomToTop );
					if ( _horElementData.NoggingSettings.Settings.Array1.ArrayDirection.IsFromTop() )
					{
						tempOffset = refPt.GetDistanceInVerctorWithSign( pt, _frameVectors.BottomToTop.Negate() );
					}

					// Without rotate by slope, the distance is multiplied by the slope cosine,
					// e.g. 200 at 60° becomes 100.
					if ( !_horElementData.NoggingSettings.Settings.RotateBySlope )
					{
						tempOffset *= _frame.CommonWallFrameInfo.FrameHostSlope.SafeCos();
					}
					try
					{
						double w = _frame.GetCurrentLayerWidth();

						// The level delta for the current layer width is subtracted only when
						// recalculation by offset type is needed; a failure keeps the offset as
						// is.
						if ( TEMP_DATA.IsOffsetTypeRecalculationNeeded( _frame.CommonWallFrameInfo.FrameHostSlope, w ) )
						{
							tempOffset -= _horElementData.NoggingSettings.Settings.Array1.GetOffsetLevelDelta( w, _frame.CommonWallFrameInfo.FrameHostSlope,
								_horElementData.NoggingSettings.Settings.Array1.OffsetMeasurementLevel, _horElementData.NoggingSettings.Settings.ExternalInternalType );
						}
					}
					catch
					{ }

					_horElementData.NoggingSettings.Settings.Array1.Offset = tempOffset + _horElementData.OffsetFromSelectedElement;

					// With rotate by slope and a vertical calculation type, the offset is scaled
					// by the slope sine, e.g. 300 at 30° becomes 150. A zero slope skips this,
					// since the sine would make it zero.
					if ( _horElementData.NoggingSettings.Settings.RotateBySlope && _horElementData.NoggingSettings.Settings.Array1.OffsetCalculationType.IsVertical() )
					{
						if ( !_frame.CommonWallFrameInfo.FrameHostSlope.IsZero() )
							_horElementData.NoggingSettings.Settings.Array1.Offset = _horElementData.NoggingSettings.Settings.Array1.Offset * _frame.CommonWallFrameInfo.FrameHostSlope.SafeSin();
					}
				}
			}
			catch
			{
			}

		}

	}
}
