/*
 * Re-trims stud beams in a wall frame so that each stud ends on a plate other than its own bottom
 * or top plate, using curves taken from the plates' connected solids. For each plate segment with
 * a connected element, that element's solid-based location line is projected onto the frame's
 * datum plane. Each stud beam's location, facing and cut-offset lines are then intersected with
 * these curves, one bottom hit and one top hit are chosen, and the stud is trimmed to a plane
 * through each hit. The bottom trim runs before the top trim on the same beam, and the whole pass
 * runs only when the frame's ReintersectStudsWithPlatesSolids setting is on.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Comparers;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.CreateUpdate;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils.GeometryUtils;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.ElementUtils.TypeUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Features.ConnectStudToPlateSolidNotLocationLine
{
    public class ReconnectStudToPlateSolidInSteeped
    {
        /// <summary>
        /// Supplies the frame, its host document, the frame normal, the bottom-to-top direction,
        /// and the datum plane onto which every curve here is projected.
        /// </summary>
        private readonly WallFramingManager _frameManager;

        public ReconnectStudToPlateSolidInSteeped(WallFramingManager frameManager)
        {
            _frameManager = frameManager;
        }
        
        public void Reconnect()
        {
            // One try block wraps the whole loop, so an exception on any stud ends the pass there,
            // keeping trims already made and skipping the remaining studs.
            try
            {
                if (_frameManager.Frame.CommonWallFrameInfo.ToolsSettings.ReintersectStudsWithPlatesSolids == false)
                    return;
        

                // Both lists are built by the same helper, which looks up connected elements as
                // StudType.BottomStud for top and bottom plate segments alike; segments with no
                // connected element are left out.
                List<SegmentCustomBlockAndConnectedElement> solidLengthenedBottomSegments = GetSolidLengthenedSegments(_frameManager.Frame.GetBottomPlateSegments(true));
                List<SegmentCustomBlockAndConnectedElement> solidLengthenedTopSegments = GetSolidLengthenedSegments(_frameManager.Frame.GetTopPlateSegments());

                var studSegments = _frameManager.Frame.GetStudSegments(false);

                foreach (VerticalFrameSegment studSegment in studSegments)
                {
                    foreach (FamilyInstance studBeam in studSegment.GetAllBeams(_frameManager.FrameHost.Document))
                    {
                        Line studLcLine = studBeam.GetLocationCurveLine();
                        // Projecting onto the datum plane puts the stud line in the same plane as
                        // the projected plate curves it is intersected with.
                        Line studLcLineOnFramePlane = _frameManager.DatumPlane.PushCurveOnPlane(studLcLine, false) as Line;

                        // Begin: Try to reconnect stud with intersected with plate solid beam
                        var intersectedBottomPlate = GetHigherIntersectedBottomPlate(
                            solidLengthenedBottomSegments,
                            studLcLineOnFramePlane,
                            studSegment,
                            studBeam,
                            studLcLineOnFramePlane);
                        if (intersectedBottomPlate != null)
                        {
                            // The plane passes through the hit point, with a normal formed by
                            // crossing the plate direction with the host normal. It is negated
                            // here but not for the top plate, so the two trims use opposite-facing
                            // planes.
                            Plane reconnectToPlane = 
                                Plane.CreateByNormalAndOrigin(
                                    intersectedBottomPlate.SolidLengthenedSegment.PlateSegment.ProfileCurve.GetVector().CrossProduct(_frameManager.FrameHost.Fv.Normal).Negate(), 
                                    intersectedBottomPlate.Intersection);

                            Trim(studLcLine, reconnectToPlane, studBeam);
                        }

                             
                            // The top trim reads the stud's location line again after the bottom trim,
                            // so it works on a line already shortened at the bottom.
                            var intersectedTopPlate = GetLowerIntersectedTopPlate(
                            solidLengthenedTopSegments,
                            studLcLineOnFramePlane,
                            studSegment,
                            studBeam,
                            studLcLineOnFramePlane);
                        if (intersectedTopPlate != null)
                        {
                            

                            Plane reconnectToPlane = 
                                Plane.CreateByNormalAndOrigin(
                                    intersectedTopPlate.SolidLengthenedSegment.PlateSegment.ProfileCurve.GetVector().CrossProduct(_frameManager.FrameHost.Fv.Normal), 
                                    intersectedTopPlate.Intersection);

                            Trim(studBeam.GetLocationCurveLine(), reconnectToPlane, studBeam);
                        }
                        // End: Try to reconnect stud with intersected with plate solid beam
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        private static void Trim(Line beamLcLine, Plane reconnectToPlane, FamilyInstance studBeam)
        {
            // True is passed as the third argument. The location is written only when the trimmed
            // line differs from the current one beyond a 0.0001 tolerance, so a stud already
            // ending on the plane is not touched.
            var trimmedLine = LineUtils.TrimLineToPlane(beamLcLine, reconnectToPlane, true);
            if (beamLcLine.IsCurvesEqual(trimmedLine, 0.0001) == false)
            {
                studBeam.SetLocationCurveCurveIfCurvesDiffers(trimmedLine);
            }
        }

        private IntersectionAndLengthenedSegment GetLowerIntersectedTopPlate(List<SegmentCustomBlockAndConnectedElement> solidLengthenedTopSegments,
            Line beamLcLineOnFramePlane, VerticalFrameSegment studSegment, FamilyInstance studBeam, Line studLcLine)
        {
            // Facing and cut-offset lines come from the beam's symbol and facing orientation,
            // built around the projected stud line, and are projected again onto the datum plane.
            studBeam.Symbol.GetFacingAndCutOffsetLines(studBeam.FacingOrientation, studLcLine,
                out var facingLine, out var cutOffsetLine);

           facingLine = _frameManager.DatumPlane.PushCurveOnPlane(facingLine, false) as Line;
           cutOffsetLine = _frameManager.DatumPlane.PushCurveOnPlane(cutOffsetLine, false) as Line;
   

            // Each plate curve is paired with its hit point. Plates without a hit, and the stud's
            // own top plate matched by UID, are dropped. The last hit after ordering with a
            // comparer on the negated bottom-to-top direction is returned, or null when none
            // remain.
            return solidLengthenedTopSegments.Select(
                        x => new IntersectionAndLengthenedSegment(
                            GetIntersection(beamLcLineOnFramePlane, facingLine, cutOffsetLine, x), x))
                    .Where(x => x.Intersection != null && x.SolidLengthenedSegment.PlateSegment.UID != studSegment.TopUID)
                    .OrderBy(x => x.Intersection, new XYZ_ByDirectionComparer(_frameManager.FrameHost.Fv.BottomToTop.Negate()))
                    .LastOrDefault();
            }

        private IntersectionAndLengthenedSegment GetHigherIntersectedBottomPlate(
            List<SegmentCustomBlockAndConnectedElement> solidLengthenedBottomSegments, Curve beamLcLineOnFramePlane,
            VerticalFrameSegment studSegment, FamilyInstance studBeam, Line studLcLine)
            {
               studBeam.Symbol.GetFacingAndCutOffsetLines(studBeam.FacingOrientation, studLcLine,
                    out var facingLine, out var cutOffsetLine);

               facingLine = _frameManager.DatumPlane.PushCurveOnPlane(facingLine, false) as Line;
               cutOffsetLine = _frameManager.DatumPlane.PushCurveOnPlane(cutOffsetLine, false) as Line;
       

                // Same selection as for the top plate, except that the stud's own bottom plate is
                // excluded and the comparer uses the bottom-to-top direction itself.
                return solidLengthenedBottomSegments.Select(
                        x => new IntersectionAndLengthenedSegment(
                            GetIntersection(beamLcLineOnFramePlane, facingLine, cutOffsetLine, x), x))
                    .Where(x => x.Intersection != null && x.SolidLengthenedSegment.PlateSegment.UID != studSegment.BottomUID)
                    .OrderBy(x => x.Intersection, new XYZ_ByDirectionComparer(_frameManager.FrameHost.Fv.BottomToTop)).LastOrDefault();
        }
        

        private static XYZ GetIntersection(Curve beamLcLineOnFramePlane, Curve facingCurve, Curve cutOffsetCurve, SegmentCustomBlockAndConnectedElement x)
        {
            // The stud's location line is tried first, then its facing line, then its cut-offset
            // line. The first of these that meets the plate curve gives the point, so a stud whose
            // axis misses a plate can still hit it with its facing or cut-offset line.
            XYZ intersection = IntersectionUtils.GetCurvesIntersectionPoint(x.SolidLengthenedCurve, beamLcLineOnFramePlane) ??
                            IntersectionUtils.GetCurvesIntersectionPoint(x.SolidLengthenedCurve, facingCurve);
            if (intersection == null)
            {
                intersection = IntersectionUtils.GetCurvesIntersectionPoint(x.SolidLengthenedCurve, cutOffsetCurve);
            }

            return intersection;
        }

        private List<SegmentCustomBlockAndConnectedElement> GetSolidLengthenedSegments(List<ProfileSegment> bottomPlateSegments)
        {
            var list = new List<SegmentCustomBlockAndConnectedElement>();
            foreach (ProfileSegment plateSegment in bottomPlateSegments)
            {
                PointAndElement studConnectedElement = ProfileInsertLineCalculator.GetConnectedElement(_frameManager.Frame, _frameManager.FrameHost.Document, plateSegment, StudType.BottomStud);
                if (studConnectedElement?.Element != null)
                {
                    // Studs are intersected with this solid-based line of the connected element,
                    // not with the plate segment's own profile curve.
                    Curve locationCurve = studConnectedElement.Element.GetLocationLineBySolid();
                    locationCurve = _frameManager.DatumPlane.PushCurveOnPlane(locationCurve, false);

                    var seg = new SegmentCustomBlockAndConnectedElement(plateSegment, studConnectedElement, locationCurve);
                    
                    list.Add(seg);
                }
            }
            return list;
        }



        /// <summary>
        /// Pairs a candidate plate with the point where the stud's lines met its curve;
        /// Intersection is null for plates not met, and such pairs are filtered out.
        /// </summary>
        public class IntersectionAndLengthenedSegment
        {
            public XYZ Intersection { get; }
            public SegmentCustomBlockAndConnectedElement SolidLengthenedSegment { get; }

            public IntersectionAndLengthenedSegment(XYZ intersection, 
                SegmentCustomBlockAndConnectedElement solidLengthenedSegment)
            {
                Intersection = intersection;
                SolidLengthenedSegment = solidLengthenedSegment;
            }
            
            
        }
        /// <summary>
        /// Holds a plate segment, the element connected to it, and that element's solid-based curve
        /// projected onto the datum plane.
        /// </summary>
        public class SegmentCustomBlockAndConnectedElement
        {
            public ProfileSegment PlateSegment;
            PointAndElement StudConnectedElement;
            public Curve SolidLengthenedCurve;

            public SegmentCustomBlockAndConnectedElement(
                ProfileSegment plateSegment,
                PointAndElement studConnectedElement, Curve solidLengthenedCurve)
            {
                PlateSegment = plateSegment;
                StudConnectedElement = studConnectedElement;
                SolidLengthenedCurve = solidLengthenedCurve;
               
            }
        }
    }
    
    
}
