/*
 * Derives width and height direction vectors for a joined opening from the join data. Walls get a
 * horizontal width lying in the insertion plane and a vertical height. Other host objects build a
 * frame from the upward face normal plus a slope arrow, a height vector shared by all pairs, or
 * the face plane and the Z axis. Remaining elements try beam bounding planes and then fall back to
 * the spread of the pairs' location points. Every path returns null instead of throwing when a
 * step fails.
 */
using EvmeVik.Geometry.Models;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using Autodesk.Revit.DB;
using EvmeVik.GlobalConstants.GlobalConstants.GeometryRelated;
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.BimCore.Models.BimObject;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Geometry.Extensions;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.GlobalConstants;
using EvmeVik.Revit.Extentions.InsertElements;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.WHforJoinProvider
{
    public class ConnectedBoudaryWHVectorsProvider :
        IConnectedBoudaryWHVectorsProvider
    {
        private CoBimCoreManager _docH;
        private IBeamParserBase _beamBoundingPlanesParser;
        public ConnectedBoudaryWHVectorsProvider(CoBimCoreManager docH)
        {
            _docH = docH;
            // The parser is built once per provider and used only by
            // WhByStructuralFramingBoundingPlanes to read an element's bounding planes.
            _beamBoundingPlanesParser = new BeamParserOnlyBoundigPlanesProvider().Construct(null);
        }

        public MepCurveWHVectors Provide(JoinOpeningInsertionData insertionData)
        {
            MepCurveWHVectors whv = null!;
            try
            {
                if (insertionData.Host.E is Wall)
                {
                    if (insertionData.InsertionPlane != null)
                    {
                        // Rotating the plane normal by 90 degrees about Z gives a horizontal width
                        // along the wall face; e.g. a normal of (1,0,0) becomes (0,1,0), with
                        // height along Z. A wall without an insertion plane returns null.
                        return new MepCurveWHVectors(Transform.CreateRotation(XYZ.BasisZ, Math.PI / 2).OfVector(insertionData.InsertionPlane.Normal), XYZ.BasisZ);
                    }
                }
                else if (insertionData.Host.E is HostObject)
                {                    
                    XYZ slopeArrowDirection = (insertionData.Host.E as RoofBase).GetSlopeArrowDirection();
                    FaceInfo faceInfo = new FaceInfo(insertionData.F, null!, insertionData.Host.E);
                    XYZ normal = insertionData.InsertionPlane.Normal;
                    // The normal is flipped to have non-negative Z, e.g. (0,0,-1) becomes (0,0,1),
                    // so every frame below is built on an upward-facing normal.
                    if (normal.Z < 0)
                    {
                        normal = normal.Negate();
                    }
                    // With no slope arrow and every pair sharing the first pair's height vector,
                    // that shared vector becomes the slope direction. Pairs must be non-empty,
                    // because All is true on an empty list and Pairs[0] is then read.
                    if (slopeArrowDirection == null && insertionData.Pairs.All(x => x.WHV.HeigthVector.IsVectorsEqual(insertionData.Pairs[0].WHV.HeigthVector)))
                    {
                        slopeArrowDirection = insertionData.Pairs[0].WHV.HeigthVector;
                        XYZ widthDirection = null!;
                        FaceInfo.DefineRightDirectionVectorByFacePlaneAndSlopeDirection(faceInfo, insertionData.InsertionPlane, slopeArrowDirection, ref widthDirection);
                        var vectors = FrameVectorBase.Create(normal, widthDirection, slopeArrowDirection);
                        vectors = CorrectLeftToRightVectorByBottomToTop(vectors);
                        whv = new MepCurveWHVectors(vectors.LeftToRight, vectors.BottomToTop);
                    }
                    else if (!normal.IsVertical())
                    {
                        XYZ slopeArrow = null!;
                        XYZ widthDirection = null!;
                        FaceInfo.DefineSlopeAndRightDirectionVectorsByFacePlaneAndBasisZ(faceInfo, insertionData.InsertionPlane, ref slopeArrow, ref widthDirection);
                        var vectors = FrameVectorBase.Create(normal, widthDirection, slopeArrow);
                        vectors = CorrectLeftToRightVectorByBottomToTop(vectors);
                        whv = new MepCurveWHVectors(vectors.LeftToRight, vectors.BottomToTop);
                    }
                    else if (normal.IsVertical() && slopeArrowDirection != null)
                    {
                        XYZ widthDirection = null!;
                        FaceInfo.DefineRightDirectionVectorByFacePlaneAndSlopeDirection(faceInfo, insertionData.InsertionPlane, slopeArrowDirection, ref widthDirection);
                        var vectors = FrameVectorBase.Create(normal, widthDirection, slopeArrowDirection);
                        vectors = CorrectLeftToRightVectorByBottomToTop(vectors);
                        whv = new MepCurveWHVectors(vectors.LeftToRight, vectors.BottomToTop);
                    }
                    else if (insertionData.Pairs.All(item => item.WHV.HeigthVector.IsVectorsEqual(insertionData.Pairs[0].WHV.HeigthVector)))
                    {
                        slopeArrowDirection = insertionData.Pairs[0].WHV.HeigthVector;
                        XYZ widthDirection = null!;
                        FaceInfo.DefineRightDirectionVectorByFacePlaneAndSlopeDirection(faceInfo, insertionData.InsertionPlane, slopeArrowDirection, ref widthDirection);
                        var vectors = FrameVectorBase.Create(normal, widthDirection, slopeArrowDirection);
                        vectors = CorrectLeftToRightVectorByBottomToTop(vectors);
                        whv = new MepCurveWHVectors(vectors.LeftToRight, vectors.BottomToTop);
                    }
                    else
                    {
                        whv = WHByPoints(insertionData);
                    }
                }
                else
                {
                    if (insertionData.Pairs.All(item => item.WHV.HeigthVector.IsVectorsEqual(insertionData.Pairs[0].WHV.HeigthVector)))
                    {
                        var vectors = FrameVectorBase.Create(insertionData.InsertionPlane.Normal, insertionData.Pairs[0].WHV.WidthVector, insertionData.Pairs[0].WHV.HeigthVector);
                        vectors = CorrectLeftToRightVectorByBottomToTop(vectors);
                        whv = new MepCurveWHVectors(vectors.LeftToRight, vectors.BottomToTop);
                    }
                    // Bounding planes of the element are tried next, and the point-based
                    // calculation is the last resort when they give nothing.
                    whv = WhByStructuralFramingBoundingPlanes(insertionData);
                    if (whv == null)
                    {
                        whv = WHByPoints(insertionData);
                    }
                }                            
            }
            catch (Exception ex)
            {

            }

            return whv;
        }

        private MepCurveWHVectors WhByStructuralFramingBoundingPlanes(JoinOpeningInsertionData insertionData)
        {
            MepCurveWHVectors item = null!;   
            try
            {
                // The element is parsed with the identity transform; a null parse result leaves bp
                // null and the method returns null.
                BoundingPlanes bp = (_beamBoundingPlanesParser.Parse(insertionData.Host.E, Transform.Identity))?.BP;
                if (bp != null)
                {
                    // First choice: a pair whose own height or width vector matches bp.Right in
                    // either direction; its vectors are reused as they are.
                    ElementPair ePair = insertionData.Pairs.Find(x => 
                    x.WHV.HeigthVector.AreEqualInAnyDirection(bp.Right) ||
                    x.WHV.WidthVector.AreEqualInAnyDirection(bp.Right));
                    if (ePair != null)
                    {
                        return ePair.WHV;
                    }                   
                    if (ePair == null)
                    {
                        // Second choice: a family instance whose hand or facing orientation
                        // matches bp.Right; hand orientation becomes the width and facing
                        // orientation the height.
                        ePair = insertionData.Pairs.Find(x =>
                            x.oElement != null && x.oElement is FamilyInstance &&
                            (
                                (x.oElement as FamilyInstance).HandOrientation.AreEqualInAnyDirection(bp.Right) ||
                                (x.oElement as FamilyInstance).FacingOrientation.AreEqualInAnyDirection(bp.Right)
                            )
                        );
                        if (ePair != null)
                        {
                            return new MepCurveWHVectors((ePair.oElement as FamilyInstance).HandOrientation, (ePair.oElement as FamilyInstance).FacingOrientation);
                        }
                    }
                    if (ePair == null)
                    {
                        // Third choice: a family instance for which a point offset 1000 along its
                        // hand or facing orientation lies in front of bp.Right.
                        ePair = insertionData.Pairs.Find(x =>
                            x.oElement != null && x.oElement is FamilyInstance &&
                            (
                                (x.oElement.GetLocationPointPoint() + (x.oElement as FamilyInstance).HandOrientation * 1000)
                                .IsPointInFrontOfPlane(bp.Right) ||
                                (x.oElement.GetLocationPointPoint() + (x.oElement as FamilyInstance).FacingOrientation * 1000)
                                .IsPointInFrontOfPlane(bp.Right)
                            )
                        );
                        if (ePair != null)
                        {
                            // The bounding plane nearest that instance's location is taken as the
                            // cut side. The normal of its left neighbour becomes the height, with
                            // bp.Right's normal as the width.
                            Plane plane = bp.FindNearestPlaneToPoint(ePair.oElement.GetLocationPointPoint());
                            if (plane != null)
                            {
                                bp.FindLeftRightSidePlanesForCutPossition(plane, out Plane left, out Plane right);
                                if (left != null)
                                {
                                    return new MepCurveWHVectors(bp.Right.Normal, left.Normal);
                                }
                            }
                        }
                    }
                    

                }
            }
            catch (Exception)
            {


            }

            return item;
        }

        private FrameVectorBase CorrectLeftToRightVectorByBottomToTop(FrameVectorBase faceVectors)
        {
            try
            {
                // If GetAngleOnPlane between BottomToTop and LeftToRight around the normal is
                // below pi, LeftToRight is reversed, which shifts that angle by pi; e.g. pi/2
                // becomes 3pi/2. A failure leaves the vectors unchanged.
                if (faceVectors.BottomToTop.GetAngleOnPlane(faceVectors.LeftToRight, faceVectors.Normal) < Math.PI)
                {
                    faceVectors.LeftToRight = faceVectors.LeftToRight.Negate();
                }
            }
            catch
            {

            }
            return faceVectors;
        }

        private MepCurveWHVectors WHByPoints(JoinOpeningInsertionData insertionData)
        {
            try
            {
                List<XYZ> lps = insertionData.Pairs.Select(x => x.CurrentLP).ToList();
                // Points are projected onto the insertion plane first, so their offsets along the
                // normal do not affect the extreme pair or the line test.
                lps = ProjectionUtils.PointsProjectionOnPlane(insertionData.InsertionPlane, lps);
                List<XYZ> mostDist = CalculateMostDistantPointsByPointsList(lps);
                if (mostDist?.Count == 2)
                {
                    Curve testLine = LineUtils.NewLineBound(mostDist[0], mostDist[1]);
                    // If every point lies within 0.01 of the segment through the two farthest
                    // points, the openings form a row and the directions come from that row; three
                    // collinear points, for example, pass.
                    if (lps.All(x => testLine.IsOnCurve(x, 0.01)))
                    {
                        return CalculateWHVectorsByMostDistantPoints(insertionData);
                    }
                    else
                    {
                        // Scattered points use the host's bottom-to-top vector as height and its
                        // cross product with the plane normal as width, falling back to the row
                        // calculation when the host gives no such vector.
                        XYZ bttObj = (insertionData.Host.E as HostObject).GetHostObjectBottomToTopVector();
                        if (bttObj != null)
                        {
                            return new MepCurveWHVectors(bttObj.GetCrossProduct(insertionData.InsertionPlane.Normal), bttObj);
                        }
                        return CalculateWHVectorsByMostDistantPoints(insertionData);
                    }
                }
            }
            catch { }
            // Null results when the extreme-point search does not return exactly two points or
            // anything throws.
            return null!;
        }

        private List<XYZ> CalculateMostDistantPointsByPointsList(List<XYZ> points)
        {
            List<XYZ> mostDist = points.GetMostDistantTwoPoints();
            return mostDist;
        }

        private MepCurveWHVectors CalculateWHVectorsByMostDistantPoints(JoinOpeningInsertionData insertionData)
        {
            MepCurveWHVectors item = null!;
            List<XYZ> lps2 = insertionData.Pairs.Select(x => x.CurrentLP).ToList();
            lps2 = ProjectionUtils.PointsProjectionOnPlane(insertionData.InsertionPlane, lps2);
            List<XYZ> mostDist = CalculateMostDistantPointsByPointsList(lps2)!;
            Curve line = LineUtils.NewLineBound(mostDist[0], mostDist[1]);
            // The line is made unbound so the perpendicular projections below may land outside the
            // segment between the two farthest location points.
            line.MakeUnbound();

            #region считаем максимальное удаление точек проемов от этой линии и применяем этот вектор как слэб выше

            List<XYZ> allSideOpeningPointsProjected = ProjectionUtils.PointsProjectionOnPlane(
                 insertionData.InsertionPlane,
                 insertionData
                 .OpeningsBoundaryPoints.SelectMany(x => x.InsertionSide.AllPoints)
                 .ToList());

            if (allSideOpeningPointsProjected != null)
            {
                // Projecting all boundary points onto the unbound line and taking the two farthest
                // gives ml, a segment covering every opening along the row; its direction becomes
                // the width vector s.
                List<XYZ> mostDist2 = line
                    .GetPointsProjectedPerpendicular(allSideOpeningPointsProjected)
                    .GetMostDistantTwoPoints();
                Line ml = LineUtils.NewLineBound(mostDist2[0], mostDist2[1]);

                // The boundary point farthest from ml sets the height: h runs from that point's
                // perpendicular foot on ml to the point itself, so it is perpendicular to ml.
                XYZ mostDistantProjp = ml.GetMostDistantPoint
                     (insertionData.OpeningsBoundaryPoints.SelectMany(x => x.InsertionSide.AllPoints).ToList());

                XYZ s = ml.GetVectorOfCurve();
                XYZ h = ml.GetPointProjected(mostDistantProjp).GetVector(mostDistantProjp);

                item = new MepCurveWHVectors(s, h);
            }
            #endregion
            // Null is returned when projecting the boundary points yields null.
            return item;
        }
    }
}
