/*
 * Computes the outline points of one existing opening on its insertion face and, when it has
 * depth, on the opposite face. Orientation comes from the injected width and height provider. The
 * presence of a diameter parameter decides whether the round or the rectangular calculation is
 * used. The opposite face is the insertion-face outline shifted along the basis vector by depth
 * plus depth offset.
 */
using EvmeVik.ElementUtils;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData
{
    public class OpeningBoundaryPointsProvider : IOpeningBoundaryPointsProvider
    {
        private CoBimCoreManager _docH;
        private IOpeningWhProvider _openingWhProvider;

        public OpeningBoundaryPointsProvider(CoBimCoreManager docH, IOpeningWhProvider openingWhProvider)
        {
            _docH = docH;
            _openingWhProvider = openingWhProvider;
        }

        /// <summary>
        /// Always returns a new OpeningBoundaryPoints object. InsertionSide stays null when
        /// vectors, location or parameters are missing or reading fails, and OpositeSide stays null
        /// when there is no insertion outline or the total depth is zero.
        /// </summary>
        public OpeningBoundaryPoints Provide(ElementPair pair)
        {
            BoundaryPoints resultBp = null;
            BoundaryPoints depthBoundaryPoints = null;

            try
            {
                Autodesk.Revit.DB.Parameter dParameter = pair.oElement.GetParameter(GlobalParametersOpenings.D_ParameterName);
                MepCurveWHVectors whVectors = _openingWhProvider.Provide(pair);
                if (whVectors?.WidthVector != null)
                {
                    if (whVectors?.HeigthVector != null)
                    {
                        // Having a D parameter is what marks the opening as round; otherwise it is
                        // treated as rectangular with b and h.
                        if (dParameter != null)
                        {
                            resultBp = CalculateRoundBoundaryPoints(pair, whVectors.WidthVector, whVectors.HeigthVector);
                        }
                        else
                        {
                            resultBp = CalculateRectBoundaryPoints(pair, whVectors.WidthVector, whVectors.HeigthVector);
                        }

                        if (resultBp != null)
                        {
                            Autodesk.Revit.DB.Parameter depth = pair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_Depth);
                            Autodesk.Revit.DB.Parameter depthOffset = pair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_DepthOffset);

                            // Depth and offset are added together. For example, depth 0.5 with
                            // offset 0.1 moves the opposite outline 0.6 along BasisVector.
                            double calculatedDepth = depth.GetParameterValueAsDoubleNotNullable() + depthOffset.GetParameterValueAsDoubleNotNullable();
                            // A total of zero leaves OpositeSide null instead of duplicating the
                            // insertion outline.
                            if (!DoubleUtilities.IsDoublesEqual(calculatedDepth, 0))
                            {
                                depthBoundaryPoints = resultBp.CreateOffseted(Transform.CreateTranslation((whVectors.BasisVector * (calculatedDepth))));
                            }


                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return new OpeningBoundaryPoints() { InsertionSide = resultBp, OpositeSide = depthBoundaryPoints };
        }
        /// <summary>
        /// p1 and p2 are the ends of the diameter along the width vector, and p3 and p4 are the
        /// ends along the height vector. For centre (0,0,0), wV (1,0,0), hV (0,1,0) and d 2, this
        /// gives p1 (-1,0,0), p2 (1,0,0), p3 (0,1,0) and p4 (0,-1,0). Two arcs are built from p1
        /// and p2, one with p3 and one with p4, and their tessellated points form the circle
        /// outline.
        /// </summary>
        private BoundaryPoints CalculateRoundBoundaryPoints(ElementPair elementPair, XYZ wV, XYZ hV)
        {
            BoundaryPoints resultBp = null;

            if (wV != null && hV != null)
            {
                XYZ cP = elementPair.oElement.GetLocationPointPoint();
                if (cP != null)
                {
                    double d = elementPair.oElement.GetParameter(GlobalParametersOpenings.D_ParameterName).AsDouble();
                    XYZ p1 = cP + wV.Negate() * (d / 2);
                    XYZ p2 = p1 + wV * d;

                    XYZ p3 = cP + hV * (d / 2);
                    XYZ p4 = p3 + hV.Negate() * d;

                    Arc arc1 = CurveUtils.NewArc(p1, p2, p3);
                    Arc arc2 = CurveUtils.NewArc(p1, p2, p4);
                    List<XYZ> points = arc1.Tessellate().ToList();
                    List<XYZ> points2 = arc2.Tessellate().ToList();

                    resultBp = new BoundaryPoints() { LeftToRightV = wV, BottomToTop = hV };
                    resultBp.TessalatedPoints = new List<XYZ>();
                    resultBp.TessalatedPoints.AddRange(points);
                    resultBp.TessalatedPoints.AddRange(points2);
                    resultBp.TessalatedPoints.Add(p1);
                    resultBp.TessalatedPoints.Add(p2);
                    resultBp.TessalatedPoints.Add(p3);
                    resultBp.TessalatedPoints.Add(p4);
                    // The four explicit points and the tessellated arc ends can repeat each other,
                    // so duplicates are removed before the extremes are searched.
                    resultBp.TessalatedPoints = PointUtils.GetDistinctPoints(resultBp.TessalatedPoints);

                    // The extreme points along wV and hV fill only BLP, BRP, BCP and TCP. TLP, TRP
                    // and C are not set for round openings.
                    ElementUtils.GeometryUtils.MostDistantPointsInView distantPoints =
                        ElementUtils.GeometryUtils.ElementGeometryBoundaryUtils.GetMostDistantPoints(resultBp.TessalatedPoints, wV, hV);
                    if (distantPoints != null)
                    {
                        resultBp.BLP = distantPoints.Left;
                        resultBp.BRP = distantPoints.Right;
                        resultBp.BCP = distantPoints.Bottom;
                        resultBp.TCP = distantPoints.Top;
                    }

                }

            }
            return resultBp;
        }
        /// <summary>
        /// p1 is the bottom-left corner: the centre moved back half of b along wV and half of h
        /// along hV. For centre (0,0,0), b 4 and h 2, this gives p1 (-2,-1), p2 (-2,1), p3 (2,-1)
        /// and p4 (2,1).
        /// </summary>
        private BoundaryPoints CalculateRectBoundaryPoints(ElementPair elementPair, XYZ wV, XYZ hV)
        {
            BoundaryPoints resultBp = null;
            if (wV != null && hV != null)
            {

                XYZ cP = elementPair.oElement.GetLocationPointPoint();
                if (cP != null)
                {
                    Autodesk.Revit.DB.Parameter hParameter = elementPair.oElement.GetParameter(GlobalParametersOpenings.h_ParameterName);
                    Autodesk.Revit.DB.Parameter bParameter = elementPair.oElement.GetParameter(GlobalParametersOpenings.b_ParameterName);
                    double h = hParameter.AsDouble();
                    double b = bParameter.AsDouble();

                    XYZ p1 = cP + wV.Negate() * (b / 2) + hV.Negate() * (h / 2);
                    XYZ p2 = p1 + hV * h;
                    XYZ p3 = p1 + wV * b;
                    XYZ p4 = p2 + wV * b;

                    resultBp = new BoundaryPoints() { BLP = p1, TLP = p2, BRP = p3, TRP = p4, C = cP, LeftToRightV = wV, BottomToTop = hV };

                }
            }
            return resultBp;
        }
    }
}
