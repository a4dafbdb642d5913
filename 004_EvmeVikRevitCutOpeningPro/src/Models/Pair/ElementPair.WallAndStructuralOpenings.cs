/*
 * Sizes and places openings where a cutting element crosses a wall or framing host, and classifies
 * how structural openings have changed. AddOpeningInWall gets intersection faces and points,
 * derives the insertion point and the horizontal and vertical run of the element across the wall,
 * and creates an opening instance on the wall face. SetOpeningDimmensionsAndParametersInWall then
 * writes the diameter or the width and height, plus the host depth, and
 * CalculateAndSetDepthForNotFullInterference may replace that depth for a beam only partly inside
 * the wall. The setters share the pair's oElement, InsertedDimentions, OpeningStatus,
 * CurrentElementForm (opening shape) and ElementForm (cutting element shape); exported pairs write
 * stored values, and computed sizes are recorded back into InsertedDimentions. For structural
 * openings FindStructuralChanges sets PairStateType through DefineStructuralChange, and
 * InsertUpdateStructuralOpening acts on that state by inserting or updating the opening.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.Constants;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.MepUtils;
using EvmeVik.Repository;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.CutOpeningPro.Models.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;
using EvmeVik.Revit.CutOpeningPro.Utils;
using EvmeVik.RevitWrapper.Repositories;
using EvmeVik.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EvmeVik.Revit.CutOpeningPro.Enums;

namespace EvmeVik.Revit.CutOpeningPro.Models.Pair
{
    public partial class ElementPair : IPair, IEquatable<IPair>
    {
        /// <summary>
        /// Computes the size of an opening in a framing host. When the opening instance oElement
        /// exists, it writes that size into the diameter or width and height parameters and into
        /// the depth parameter; when oElement is null only InsertedDimentions is filled.
        /// object_width and object_height are the cutting element's section, vertical_d and
        /// horizontal_delta are its vertical and horizontal run across the host, and hostThickness
        /// is the host depth. Pairs with OpeningStatus Exported write stored InsertedDimentions
        /// values instead of new ones.
        /// </summary>
        private void SetOpeningDimmensionsInFraming(
            double object_width,
            double object_height,
            double vertical_d,
            double horizontal_delta,
            double hostThickness)
        {
            // The Round branch fills only the two calculated values; widthOrInnerDiameter and
            // heightOrOuterDiameter are used only by the Rectangle branch. Any other
            // CurrentElementForm skips both branches, and only the depth is written.
            double widthOrInnerDiameter,
                heightOrOuterDiameter,
                horWidthOrInnerDiameterCalculated,
                vertHeightOrOuterDiameterCalculated;

            /*
             * Расчет размеров для рекламного отверстия
             */
            switch (CurrentElementForm)
            {
                // Round opening: CommonOpening.GetWHRecalculated fills the two calculated values
                // through its out parameters, and the diameter used below is the larger of the
                // two.
                case OpeningShape.Round:
                    {
                        //Получение ширины отверстия с учетом толщины стены и ширины и высоты размещаемого элемента
                        CommonOpening.GetWHRecalculated(
                            object_width: object_width,
                            object_height: object_height,
                            delta_height: horizontal_delta,
                            delta_width: vertical_d,
                            hostThickness: hostThickness,
                            width: out horWidthOrInnerDiameterCalculated,
                            height: out vertHeightOrOuterDiameterCalculated);

                        // With an opening instance present, the diameter goes to the D parameter,
                        // but only if that parameter exists and stores a double; otherwise nothing
                        // is written and InsertedDimentions is left unchanged.
                        if (oElement != null)
                        {
                            //X-ширина, Y-Высота
                            Parameter _param = ParameterUtilsAc.GetParameter(
                              oElement, GlobalParametersOpenings.D_ParameterName);
                            if (_param != null)
                            {
                                if (_param.StorageType == StorageType.Double)
                                {
                                    // Rectangular cutting element in a round opening. An exported
                                    // pair writes its stored HeightOrOuterDiameter as it is. Any
                                    // other pair writes the larger calculated value and records it
                                    // in InsertedDimentions, which is the field the Exported
                                    // branch reads back.
                                    if (ElementForm == OpeningShape.Rectangle)
                                    {
                                        if (OpeningStatus == OpeningType.Exported)
                                        {
                                            _param.Set(InsertedDimentions.HeightOrOuterDiameter);
                                        }
                                        else
                                        {
                                            var diameter = Math.Max(vertHeightOrOuterDiameterCalculated, horWidthOrInnerDiameterCalculated);
                                            _param.Set(diameter);

                                            if (InsertedDimentions == null)
                                            {
                                                InsertedDimentions = new DimensionsInfo();
                                            }
                                            InsertedDimentions.HeightOrOuterDiameter = diameter;
                                        }
                                    }
                                    else
                                    {
                                        // For any other cutting element shape the calculated
                                        // maximum is the default. An exported pair instead takes
                                        // the larger of its stored height and width; for example,
                                        // stored 0.3 and 0.25 give 0.3.
                                        var diameter = Math.Max(vertHeightOrOuterDiameterCalculated, horWidthOrInnerDiameterCalculated);
                                        if (OpeningStatus == OpeningType.Exported)
                                        {
                                            diameter = Math.Max(InsertedDimentions.HeightOrOuterDiameter, InsertedDimentions.WidthOrInnerDiameter);
                                        }
                                        _param.Set(diameter);

                                        if (InsertedDimentions == null)
                                        {
                                            InsertedDimentions = new DimensionsInfo();
                                        }
                                        InsertedDimentions.HeightOrOuterDiameter = diameter;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without an instance nothing is written to the model. A rectangular
                            // cutting element still gets the larger calculated value, while any
                            // other shape keeps the cutting element's own HeightOrOuterDiameter
                            // from Dimentions.
                            var diameter = ElementForm == OpeningShape.Rectangle
                                ? Math.Max(vertHeightOrOuterDiameterCalculated, horWidthOrInnerDiameterCalculated)
                                : Dimentions.HeightOrOuterDiameter;

                            if (InsertedDimentions == null)
                            {
                                InsertedDimentions = new DimensionsInfo();
                            }
                            InsertedDimentions.HeightOrOuterDiameter = diameter;
                        }

                        break;
                    }
                // Rectangle opening: each side is widened by the slope across the host. With
                // object_width 0.5, horizontal_delta 0.3 and hostThickness 0.6, the correction is
                // 0.5*0.3/0.6 = 0.25, the half side is sqrt(0.5² + 0.25²) ≈ 0.559, and the width
                // written below is 0.559*2 + 0.3 ≈ 1.418.
                case OpeningShape.Rectangle:
                    {
                        if (ElementForm == OpeningShape.Round)
                        {
                            // A round cutting element has no separate width, so its height, the
                            // diameter, is used for both sides.
                            object_width = object_height;
                        }

                        //размеры прорезаемого дырокола
                        //ширина
                        horWidthOrInnerDiameterCalculated = (object_width * horizontal_delta) / hostThickness;
                        //ширина дыры = диаметр прорезаемого элемента по ширине + корректирующая высота прорезаемого элемента по ширине
                        widthOrInnerDiameter = Math.Sqrt(Math.Pow(object_width, 2) + Math.Pow(horWidthOrInnerDiameterCalculated, 2));

                        heightOrOuterDiameter = 0;
                        //высота
                        vertHeightOrOuterDiameterCalculated = (object_height * vertical_d) / hostThickness;
                        // The vertical correction applies only when vertical_d exceeds 0.001; a
                        // level element keeps object_height. For object_height 0.4 and vertical_d
                        // 0 the written height is 0.4*2 + 0 = 0.8.
                        if (vertical_d > 0.001)
                        {
                            heightOrOuterDiameter = Math.Sqrt(Math.Pow(object_height, 2) + Math.Pow(vertHeightOrOuterDiameterCalculated, 2));
                        }
                        else
                        {
                            heightOrOuterDiameter = object_height;
                        }

                        //X - ширина, Y-Высота
                        if (oElement != null)
                        {
                            // Width goes to the b parameter only if that parameter exists and
                            // stores a double. An exported pair writes its stored
                            // WidthOrInnerDiameter; any other pair writes the computed width and
                            // records it in InsertedDimentions, creating that object on first use.
                            Parameter param = ParameterUtilsAc.GetParameter(oElement, GlobalParametersOpenings.b_ParameterName);
                            if (param != null)
                            {
                                if (param.StorageType == StorageType.Double)
                                {
                                    if (OpeningStatus == OpeningType.Exported )
                                    {
                                        param.Set(InsertedDimentions.WidthOrInnerDiameter);
                                    }
                                    else
                                    {
                                        var width = widthOrInnerDiameter * 2 + horizontal_delta;                                        
                                        param.Set(width);

                                        if (InsertedDimentions == null)
                                        {
                                            InsertedDimentions = new DimensionsInfo();
                                        }
                                        InsertedDimentions.WidthOrInnerDiameter = width;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without an instance the same width formula is only recorded, so
                            // InsertedDimentions holds the value that would have been written.
                            var width = widthOrInnerDiameter * 2 + horizontal_delta;

                            if (InsertedDimentions == null)
                            {
                                InsertedDimentions = new DimensionsInfo();
                            }
                            InsertedDimentions.WidthOrInnerDiameter = width;
                        }

                        //X - ширина, Y-Высота
                        if (oElement != null)
                        {
                            //Z - высота
                            Parameter param = ParameterUtilsAc.GetParameter(oElement, GlobalParametersOpenings.h_ParameterName);
                            // Height follows the same rule with the h parameter and
                            // HeightOrOuterDiameter. Width and height are handled independently,
                            // so a missing b parameter does not stop the height from being set.
                            if (param != null)
                            {
                                if (param.StorageType == StorageType.Double)
                                {
                                    if (OpeningStatus == OpeningType.Exported)
                                    {
                                        param.Set(InsertedDimentions.HeightOrOuterDiameter);
                                    }
                                    else
                                    {
                                        var height = heightOrOuterDiameter * 2 + vertical_d;
                                        param.Set(height);

                                        if (InsertedDimentions == null)
                                        {
                                            InsertedDimentions = new DimensionsInfo();
                                        }
                                        InsertedDimentions.HeightOrOuterDiameter = height;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // As with width, the height is recorded in InsertedDimentions even
                            // when there is no instance to write it to.
                            var height = heightOrOuterDiameter * 2 + vertical_d;

                            if (InsertedDimentions == null)
                            {
                                InsertedDimentions = new DimensionsInfo();
                            }
                            InsertedDimentions.HeightOrOuterDiameter = height;
                        }

                        break;
                    }
            }

            // Depth is set to hostThickness for both shapes and for exported pairs alike. The
            // parameter is looked up with GetMultiLanguageParameter rather than GetParameter, and
            // a missing parameter is skipped by the null-conditional call.
            if (oElement != null)
            {
                #region Толщина стены в 1 проеме (1 отверстие)
                //Толщина стены в 1 проеме (1 отверстие)
                Parameter mainParam = ParameterUtilsAc.GetMultiLanguageParameter(
                    element: oElement, parameterName: GlobalParametersOpenings.ParameterName_Depth);
                mainParam?.Set(hostThickness);
                #endregion
            }
        }

        /// <summary>
        /// Creates an opening family instance on the wall face crossed by the cutting element and
        /// sets its parameters. FindIntersectionPointAndFaces fills the faces and points. The
        /// midpoint of the first two points, or the stored InsertedPoint for exported pairs,
        /// becomes the insertion point, and the spread between the points gives the deltas passed
        /// to SetOpeningDimmensionsAndParametersInWall. With no usable intersection or no matching
        /// family symbol, oElement is left unchanged; if creation throws, it is set to null.
        /// </summary>
        private void AddOpeningInWall(UIApplication uiApp)
        {
            var intersectingFaces = new List<Face>();
            var intersectingPoints = new List<XYZ>();
            // Both lists are passed by ref, so the callee may replace them as well as fill them;
            // the null checks below cover a list replaced by null.
            FindIntersectionPointAndFaces(uiApp, ref intersectingFaces, ref intersectingPoints);

            // The indexing of intersectingPoints and intersectingFaces below assumes two points
            // and one face, so an exported opening also needs them.
            if (intersectingFaces != null && intersectingFaces.Count > 0
                && intersectingPoints != null && intersectingPoints.Count >= 2
                && (/*Нашли грани*/
                (intersectingPoints != null && intersectingPoints.Count == 2)
                || /*Или импорт*/
                (OpeningStatus == OpeningType.Exported)))
            {
                // Execution gets here only with at least one face and at least two points; more
                // than two points pass only for an exported pair. hostThickness is the divisor of
                // the slope corrections in the setter.
                double hostThickness = HostObjectUtilities.GetHostThickness(HostElement.oElement);
                XYZ insertionPoint = null;

                // The first face is the default. For a partial intersection,
                // RecalculateInsertionPointAndFaceForNotFullIntersection may swap in the face that
                // contains the point on the cutting element's location line.
                var insertionFace = intersectingFaces[0];
                // Exported pairs keep their saved insertion point and skip the recalculation, so
                // FullIntersect is not updated for them.
                if (OpeningStatus == OpeningType.Exported)
                {
                    // Получение координаты отверстия
                    insertionPoint = InsertedPoint.GetXYZ();
                }
                else
                {
                    // Получение координаты отверстия
                    insertionPoint = (intersectingPoints[0] + intersectingPoints[1]) / 2.0;

                    // Recalculated for not full intersection elements.
                    FullIntersect = RecalculateInsertionPointAndFaceForNotFullIntersection(
                        intersectingFaces,
                        intersectingPoints,
                        ref insertionPoint,
                        ref insertionFace);
                }

                // Глубина отверстия
                XYZ p_1 = new XYZ(intersectingPoints[0].X, intersectingPoints[0].Y, 0);
                XYZ p_2 = new XYZ(intersectingPoints[1].X, intersectingPoints[1].Y, 0);
                // The points are flattened to Z = 0, so this is the plan distance between entry
                // and exit. When it exceeds the wall thickness by more than 0.001, the element
                // crosses at an angle, and hostWidth is its sideways run along the wall by
                // Pythagoras: a plan distance of 1.0 and a thickness of 0.6 give sqrt(1.0 - 0.36)
                // = 0.8. A perpendicular crossing leaves hostWidth at 0.
                double fullIntersectionWidth_2 = p_1.DistanceTo(p_2);
                double hostWidth = 0;
                if (fullIntersectionWidth_2 - hostThickness > 0.001)
                {
                    hostWidth = Math.Sqrt(Math.Pow(fullIntersectionWidth_2, 2) - Math.Pow(hostThickness, 2));
                }

                // Only Z is kept now, so fullIntersectionHeight_2 is the vertical rise between the
                // two points, passed on as the vertical delta.
                p_1 = new XYZ(0, 0, intersectingPoints[0].Z);
                p_2 = new XYZ(0, 0, intersectingPoints[1].Z);
                double fullIntersectionHeight_2 = p_1.DistanceTo(p_2);

                double height = 0;
                double width = 0;

                // GetWH supplies the cutting element's section width and height for this pair,
                // before any slope correction.
                DimensionsAndShape.GetWH(this, out width, out height);

                //подбор семейства для создания отверстия
                Autodesk.Revit.DB.FamilySymbol element_FamilySymbol_Opening = CutDocumentManager.GetOpeningSymbolByOpeningShape(
                    doc: uiApp.ActiveUIDocument.Document, 
                    shape: CurrentElementForm);
                // Without a family symbol for the current opening shape, the method returns before
                // CalculatedInsertPoint is updated and before any instance is created.
                if (element_FamilySymbol_Opening == null)
                {
                    return;
                }
                // CalculatedInsertPoint is stored before OfPointInMainDocument below, so for a
                // linked host it holds the point as it was before that conversion.
                CalculatedInsertPoint = new XYZPoint(insertionPoint);

                // A zero reference direction is passed to the face-based creation call. faceNormal
                // is read here, before the point conversion, for the later depth calculation.
                XYZ zero = new XYZ(0, 0, 0);
                XYZ faceNormal = insertionFace.GetNormal();
                // Any exception from either creation path is swallowed and leaves oElement null,
                // which the check below treats as no opening.
                try
                {
                    // When the host lives in a linked file, the face reference becomes a link
                    // reference through the link instance and the point is converted into main
                    // document coordinates, because the instance is created in the active document
                    // but hosted on the linked wall face.
                    if (HostElement != null
                        && HostElement.DocInfo != null
                        && HostElement.DocInfo.LinkDocInst != null)
                    {
                        // Для вставки отверстия в связанном файле первым параметром ставится отсылка на стену из связанного файла 
                        var reference = insertionFace.Reference.CreateLinkReference(HostElement.DocInfo.LinkDocInst as RevitLinkInstance);
                        insertionPoint = HostElement.DocInfo.OfPointInMainDocument(insertionPoint);
                        oElement = ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(uiApp.ActiveUIDocument.Document,
                                                    reference, insertionPoint, zero, element_FamilySymbol_Opening);
                    }
                    else
                    {
                        oElement = ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(uiApp.ActiveUIDocument.Document,
                                                    insertionFace, insertionPoint, zero, element_FamilySymbol_Opening);
                    }
                }
                catch { oElement = null; }

                if (oElement != null)
                {
                    // The document is regenerated before parameters are written.
                    // SetOpeningDimmensionsAndParametersInWall writes hostThickness into the depth
                    // parameter, and the depth call after it may overwrite that value for a beam
                    // only partly inside the wall, so the two calls must stay in this order.
                    DocumentRefreshUtils.RegenerateDocument(uiApp);

                    // Установка параметров элемента
                    SetOpeningDimmensionsAndParametersInWall(
                        oFamilyInstance: oElement as FamilyInstance, 
                        object_width: width, 
                        object_height: height, 
                        horizontal_delta: hostWidth,
                        vertical_d: fullIntersectionHeight_2,
                        hostThickness: hostThickness);

                    // Calculation and setting of depth of opening for intersected puzzle elements.
                    CalculateAndSetDepthForNotFullInterference(insertionPoint, faceNormal);
                }
            }
        }

        /// <summary>
        /// For a beam that does not fully cross the wall (FullIntersect false), the depth becomes
        /// how far the beam section reaches on the far side of the insertion face, instead of the
        /// full wall thickness. Nine section points are built around the location line point
        /// nearest the insertion point. Those in front of the face plane are dropped, and the
        /// largest distance of the rest to the plane is written into the depth parameter of
        /// oElement. Any other case leaves the depth unchanged.
        /// </summary>
        private void CalculateAndSetDepthForNotFullInterference(XYZ insertionPoint, XYZ insertionFaceNormal)
        {
            if (!FullIntersect
                && CuttingElement.ElementCategory == ElementCategory.Beams
                && HeightVector != null
                && WidthVector != null)
            {
                // The nearest point on the location line serves as the centre of the section; if
                // none is found, the depth is left as it is.
                XYZ locationPointOnLine = PointUtils.GetNearestPoint(
                    curve: CuttingElement.LocationLine.GetGeometryLine(),
                        p: insertionPoint);
                if (locationPointOnLine != null)
                {
                    // The centre plus offsets of half the height along ±HeightVector and half the
                    // width along ±WidthVector gives the mid-sides, and the four points built from
                    // pHeight_1 and pHeight_2 are the section corners. With a height of 0.4, the
                    // height points sit 0.2 on each side of the centre.
                    XYZ pHeight_1 = PointUtils.OffsetPoint(locationPointOnLine, Dimentions.HeightOrOuterDiameter / 2, HeightVector.GetXYZ());
                    XYZ pHeight_2 = PointUtils.OffsetPoint(locationPointOnLine, Dimentions.HeightOrOuterDiameter / 2, HeightVector.GetXYZ().Negate());
                    XYZ pWidth_1 = PointUtils.OffsetPoint(locationPointOnLine, Dimentions.WidthOrInnerDiameter / 2, WidthVector.GetXYZ());
                    XYZ pWidth_2 = PointUtils.OffsetPoint(locationPointOnLine, Dimentions.WidthOrInnerDiameter / 2, WidthVector.GetXYZ().Negate());

                    XYZ pWidth_3 = PointUtils.OffsetPoint(pHeight_1, Dimentions.WidthOrInnerDiameter / 2, WidthVector.GetXYZ());
                    XYZ pWidth_4 = PointUtils.OffsetPoint(pHeight_1, Dimentions.WidthOrInnerDiameter / 2, WidthVector.GetXYZ().Negate());

                    XYZ pWidth_5 = PointUtils.OffsetPoint(pHeight_2, Dimentions.WidthOrInnerDiameter / 2, WidthVector.GetXYZ());
                    XYZ pWidth_6 = PointUtils.OffsetPoint(pHeight_2, Dimentions.WidthOrInnerDiameter / 2, WidthVector.GetXYZ().Negate());

                    var pointsToFilter = new List<XYZ>() { locationPointOnLine, pHeight_1, pHeight_2, pWidth_1, pWidth_2, pWidth_3, pWidth_4, pWidth_5, pWidth_6 };

                    // The face plane passes through the insertion point and uses the normal read
                    // from the face before creation. Points judged in front of it, with 0.017
                    // precision, are removed, so only the part of the section on the other side of
                    // the face counts.
                    var intersectionFacePlane = PlaneUtils.NewPlane(insertionFaceNormal, insertionPoint);
                    pointsToFilter.RemoveAll(x => PlaneUtils.IsPointInFrontOfPlaneByNormal(
                        p: x,
                        planeTo: intersectionFacePlane,
                        doesWithPrecision: true,
                        precision: 0.017) == true);

                    if (!CollectionUtils.IsNullOrEmptyIList(pointsToFilter))
                    {
                        // maxDist starts at double.MinValue, so the first remaining point always
                        // sets it. The depth is written only for a positive result, so a section
                        // lying in the face plane leaves the earlier depth in place.
                        double maxDist = double.MinValue;
                        foreach (XYZ p in pointsToFilter)
                        {
                            double dist = p.DistanceTo(
                                        ProjectionUtils.PointProjectionOnPlane(intersectionFacePlane, p));
                            if (DoubleUtilities.IsMoreOrEqual(dist, maxDist))
                            {
                                maxDist = dist;
                            }
                        }

                        if (maxDist > 0)
                        {
                            // This is the same multilanguage depth parameter that the wall setter
                            // fills, so this value replaces hostThickness there.
                            Parameter param = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_Depth);
                            if (param != null)
                            {
                                param.Set(maxDist);
                            }
                        }
                    }
                }
            }
        }

        // Recalculation of insertion point and face.
        private bool RecalculateInsertionPointAndFaceForNotFullIntersection(
            List<Face> intersectingFaces,
            List<XYZ> intersectingPoints,
            ref XYZ insertionPoint,
            ref Face insertionFace)
        {

            // Decides whether the cutting element crosses the whole wall, using a 0.001 tolerance.
            // If some but not all intersection points lie on the element's location line, the
            // element ends inside the wall: the point on the line becomes the insertion point, the
            // face whose plane contains it becomes the insertion face, and false is returned. If
            // all or none of the points lie on the line, both refs stay as passed and true is
            // returned.
            var locationLine = CuttingElement.LocationLine.GetGeometryLine();
            if (!intersectingPoints.All(p => CurveUtils.IsOnCurve(locationLine, p, 0.001)) &&
                intersectingPoints.Any(p => CurveUtils.IsOnCurve(locationLine, p, 0.001)))
            {
                // On this path there are exactly two points, so when the first is not on the line,
                // the condition above guarantees the second is.
                XYZ insertionPointTmp = CurveUtils.IsOnCurve(locationLine, intersectingPoints[0], 0.001) ? intersectingPoints[0] : intersectingPoints[1];
                insertionFace = intersectingFaces.Find(x =>
                    insertionPointTmp.IsPointOnPlane(x.GetPlane()));

                insertionPoint = insertionPointTmp;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Установка параметров отверстия
        /// </summary>
        /// <param name="oFamilyInstance">экземпляр семейства</param>
        public void SetOpeningDimmensionsAndParametersInWall(FamilyInstance oFamilyInstance, double object_width, double object_height, double horizontal_delta, double vertical_d, double hostThickness)
        {
            // Writes D, or b and h, and the depth into a created wall opening. Unlike
            // SetOpeningDimmensionsInFraming, it needs an instance and uses a 0.01 vertical
            // threshold that exported pairs always pass. It also swallows every exception, so a
            // failure partway through leaves the parameters written so far.
            Parameter _param;
            try
            {
                double widthOrInnerDiameter,
                    heightOrOuterDiameter,
                    horWidthOrInnerDiameterCalculated,
                    vertHeightOrOuterDiameterCalculated;

                /*
                 * Расчет размеров для рекламного отверстия
                 */
                switch (CurrentElementForm)
                {
                    // Round: exported pairs write their stored HeightOrOuterDiameter; other pairs
                    // compute the two recalculated sizes, take the larger as the diameter and
                    // record it. Nothing is computed or recorded when the D parameter is missing
                    // or not a double.
                    case OpeningShape.Round:
                        {
                            _param = ParameterUtilsAc.GetParameter(oFamilyInstance, GlobalParametersOpenings.D_ParameterName);
                            if (_param != null)
                            {
                                if (_param.StorageType == StorageType.Double)
                                {

                                    if (OpeningStatus == OpeningType.Exported)
                                    {
                                        _param.Set(InsertedDimentions.HeightOrOuterDiameter);
                                    }
                                    else
                                    {
                                        DimensionsAndShape.GetWHRecalculated(
                                            object_width,
                                            object_height,
                                            horizontal_delta,
                                            vertical_d,
                                            hostThickness,
                                            out horWidthOrInnerDiameterCalculated,
                                            out vertHeightOrOuterDiameterCalculated);

                                        var diameter = Math.Max(vertHeightOrOuterDiameterCalculated, horWidthOrInnerDiameterCalculated);
                                        _param.Set(diameter);

                                        if (InsertedDimentions == null)
                                        {
                                            InsertedDimentions = new DimensionsInfo();
                                        }
                                        InsertedDimentions.HeightOrOuterDiameter = diameter;
                                    }
                                }
                            }

                            break;
                        }
                    // This uses the same slope widening as the framing setter: half side =
                    // sqrt(object² + (object × delta / hostThickness)²), then doubled and
                    // increased by the delta. For example, object_height 0.4, vertical_d 0.2 and
                    // hostThickness 0.5 give a correction of 0.16, a half side of sqrt(0.16 +
                    // 0.0256) ≈ 0.431 and a height of about 0.431*2 + 0.2 = 1.062.
                    case OpeningShape.Rectangle:
                        {
                            // A round cutting element's height is its diameter and is used as the
                            // width too.
                            if (ElementForm == OpeningShape.Round)
                            {
                                object_width = object_height;
                            }

                            //размеры прорезаемого дырокола
                            //ширина
                            horWidthOrInnerDiameterCalculated = (object_width * horizontal_delta) / hostThickness;
                            //ширина дыры = диаметр прорезаемого элемента по ширине + корректирующая высота прорезаемого элемента по ширине
                            widthOrInnerDiameter = Math.Sqrt(Math.Pow(object_width, 2) + Math.Pow(horWidthOrInnerDiameterCalculated, 2));

                            heightOrOuterDiameter = 0;
                            //высота
                            vertHeightOrOuterDiameterCalculated = (object_height * vertical_d) / hostThickness;
                            // Below 0.01 the element counts as level and keeps its own height. An
                            // exported pair always takes the corrected formula, though the value
                            // it writes comes from InsertedDimentions anyway.
                            if (vertical_d > 0.01 || OpeningStatus == OpeningType.Exported)
                            {
                                heightOrOuterDiameter = Math.Sqrt(Math.Pow(object_height, 2) + Math.Pow(vertHeightOrOuterDiameterCalculated, 2));
                            }
                            else
                            {
                                heightOrOuterDiameter = object_height;
                            }

                            //X - ширина, Y-Высота
                            _param = ParameterUtilsAc.GetParameter(oFamilyInstance, GlobalParametersOpenings.b_ParameterName);
                            if (_param != null)
                            {

                                if (_param.StorageType == StorageType.Double)
                                {
                                    // b: exported pairs write the stored width, and other pairs
                                    // write and record the computed one; in both cases the
                                    // parameter must store a double.
                                    if (OpeningStatus == OpeningType.Exported)
                                    {
                                        _param.Set(InsertedDimentions.WidthOrInnerDiameter);
                                    }
                                    else
                                    {
                                        double width = 0;
                                        width = (widthOrInnerDiameter * 2) + horizontal_delta;

                                        _param.Set(width);

                                        if (InsertedDimentions == null)
                                        {
                                            InsertedDimentions = new DimensionsInfo();
                                        }
                                        InsertedDimentions.WidthOrInnerDiameter = width;
                                    }
                                }
                            }

                            //X - ширина, Y-Высота
                            //Z - высота
                            _param = ParameterUtilsAc.GetParameter(oFamilyInstance, GlobalParametersOpenings.h_ParameterName);
                            if (_param != null)
                            {
                                // h differs from b here: the exported value is written before the
                                // storage type is checked, while a computed height is written only
                                // to a double parameter.
                                if (OpeningStatus == OpeningType.Exported)
                                {
                                    _param.Set(InsertedDimentions.HeightOrOuterDiameter);
                                }
                                else if (_param.StorageType == StorageType.Double)
                                {
                                    var height = heightOrOuterDiameter * 2 + vertical_d;
                                    _param.Set(height);

                                    if (InsertedDimentions == null)
                                    {
                                        InsertedDimentions = new DimensionsInfo();
                                    }
                                    InsertedDimentions.HeightOrOuterDiameter = height;
                                }
                            }
                            break;
                        }
                }

                //толщина стены в 1 проеме (1 отверстие)
                Parameter mainParam = ParameterUtilsAc.GetMultiLanguageParameter(oFamilyInstance, GlobalParametersOpenings.ParameterName_Depth);
                // Depth is written last, as hostThickness, for every shape; for partly crossing
                // beams AddOpeningInWall then replaces it.
                if (mainParam != null)
                    mainParam.Set(hostThickness);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns false for a null info or a null element, and otherwise the result of the Element
        /// overload; any exception also gives false.
        /// </summary>
        public static bool IsWindowDoor(ElementInfoCS elementInfo)
        {
            try
            {
                if (elementInfo != null
                    && elementInfo.Element != null
                    && IsWindowDoor(element: elementInfo.Element))
                {
                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Returns true when the element's category id is listed in
        /// GlobalParametersOpenings.StructuralOpeningCategories; a missing category or an exception
        /// gives false.
        /// </summary>
        public static bool IsWindowDoor(Element element)
        {
            try { 
                if (element != null 
                    && element.Category != null
                    && GlobalParametersOpenings.StructuralOpeningCategories.Contains(element.Category.Id.IntegerValue))
                {
                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Refreshes PairStateType from the model through DefineStructuralChange. Pairs already
        /// marked Add, Delete or DeletedLinkedFileInstance keep their state, and a null docManager
        /// changes nothing.
        /// </summary>
        public void FindStructuralChanges(CoBimCoreManager docManager)
        {
            if (docManager != null)
            {
                if (this.PairStateType != ElementChangeType.Add &&
                    this.PairStateType != ElementChangeType.Delete && 
                    this.PairStateType != ElementChangeType.DeletedLinkedFileInstance)
                {
                    this.PairStateType = DefineStructuralChange(docManager);
                }
            }
        }

        /// <summary>
        /// Classifies how a structural opening pair has changed since insertion, and a pair whose
        /// oElement is null gets None. A joined pair is checked through its SubElementPairs and
        /// ends as None, Delete or Unjoin. A single pair ends as DeletedLinkedFileInstance,
        /// DeletedLinkedWindow, ChangeDimension, ChangeHost, ChangePosition, ChangePositionSize,
        /// Delete or None. An exception returns whatever value had been assigned before it was
        /// thrown.
        /// </summary>
        public ElementChangeType DefineStructuralChange(CoBimCoreManager docManager)
        {
            ElementChangeType changeType = ElementChangeType.None;
            try
            {
                if (this.oElement != null)
                {
                    // Joined pair: if every sub cutting element is gone, the whole pair is
                    // deleted; if only some are gone, each sub pair gets its own state and the
                    // group is unjoined.
                    if (this.IsJoined)
                    {
                        if (this.SubElementPairs.All(x => x.CuttingElement.oElement == null))
                        {
                            changeType = ElementChangeType.Delete;
                        }
                        else if (this.SubElementPairs.Any(x => x.CuttingElement.oElement == null))
                        {
                            // Если элементов с отверстиями для сцепленной пары удалено, 
                            // а оставшихся не хватает для восстановления сцепленной пары, то расцепить пару
                            foreach (var eleCP in this.SubElementPairs)
                            {
                                Instance link_cop = null;
                                // A sub pair with a link GUID whose link instance can no longer be
                                // found becomes DeletedLinkedFileInstance even if its element
                                // reference remains. Otherwise a null element gives Delete and a
                                // surviving one gives Add, which InsertUpdateStructuralOpening
                                // then inserts as a new opening.
                                if (!string.IsNullOrWhiteSpace(eleCP.CuttingElement.LinkedDocInstancesGUID))
                                {
                                    link_cop = docManager.DocH.GetRVTInstanceForCuttingElement(eleCP) as Instance;
                                }

                                if (!string.IsNullOrWhiteSpace(eleCP.CuttingElement.LinkedDocInstancesGUID) && link_cop == null) { eleCP.PairStateType = ElementChangeType.DeletedLinkedFileInstance; }
                                else if (eleCP.CuttingElement.oElement == null) { eleCP.PairStateType = ElementChangeType.Delete; }
                                else { eleCP.PairStateType = ElementChangeType.Add; }
                            }
                            
                            changeType =  ElementChangeType.Unjoin;
                        }
                        else
                        {
                            // Если размеры сетки относительно стены изменились для сцепленной пары, надо их расцепить
                            ElementInfoCS hostInfOnInsertion = ElementInfoCS.GetHostData(this.oElement);
                            // The host read from the placed opening is compared with the recorded
                            // host by UniqueId, ignoring case; a different host unjoins the group.
                            if (hostInfOnInsertion != null && hostInfOnInsertion.HostElement != null &&
                                this.HostElement.oElement != null && 
                                hostInfOnInsertion.HostElement.UniqueId.ToLower() != this.HostElement.oElement.UniqueId.ToLower())
                            {
                                changeType = ElementChangeType.Unjoin;
                            }
                            else
                            {
                                // Recalculation of parameters for all Grids: width, height, position.
                                LocationCurve locationLineOfTheHostWall = LocationUtils.GetLocationCurve(this.HostElement.oElement);
                                // Without a location curve on the host wall the group is left as
                                // None. Otherwise the first sub pair whose size or position
                                // differs stops the loop with Unjoin.
                                if (locationLineOfTheHostWall != null)
                                {
                                    foreach (var p in this.SubElementPairs)
                                    {
                                        double currentWidth = 0;
                                        double currentHeight = 0;

                                        StructuralOpeningUtils.GetDimensions(
                                            p.CuttingElement.oElement,
                                            ref currentWidth,
                                            ref currentHeight,
                                            p.CuttingElement.oElement.Document,
                                            true);

                                        // Sizes are compared with InsertedDimentions using a 0.001
                                        // tolerance. A sub pair without recorded dimensions is
                                        // compared against 0, so any nonzero size unjoins the
                                        // group.
                                        if (!DoubleUtilities.IsDoublesEqual(
                                                currentWidth,
                                                p.InsertedDimentions?.WidthOrInnerDiameter ?? 0,
                                                0.001) ||
                                            !DoubleUtilities.IsDoublesEqual(
                                                currentHeight,
                                                p.InsertedDimentions?.HeightOrOuterDiameter ?? 0,
                                                0.001))
                                        {
                                            changeType = ElementChangeType.Unjoin;
                                            break;
                                        }

                                        Instance link_el = null;
                                        if (!string.IsNullOrWhiteSpace(p.CuttingElement.LinkedDocInstancesGUID))
                                        {
                                            link_el = docManager.DocH.GetRVTInstanceForCuttingElement(p) as Instance;
                                        }

                                        // When the cutting element comes from a linked file, its
                                        // location is moved into the main document through the
                                        // link transform. The projection onto the wall line only
                                        // has to succeed; the comparison itself is against
                                        // InsertedPoint with a 0.0001 tolerance.
                                        var ptCuttingElementLocation = LocationUtils.GetLocationPointPoint(p.CuttingElement.oElement);
                                        var pt = link_el == null ?
                                            ptCuttingElementLocation :
                                            link_el.GetTransform().OfPoint(ptCuttingElementLocation);
                                        var port = locationLineOfTheHostWall.Curve.Project(pt);
                                        if (port != null && port.XYZPoint != null)
                                        {
                                            if (!pt.IsTwoPointsEqualByDoubleComparison(
                                                    p.InsertedPoint.XYZ,
                                                    0.0001))
                                            {
                                                changeType = ElementChangeType.Unjoin;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            changeType = ElementChangeType.Unjoin;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    changeType = ElementChangeType.None;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single pair: a recorded link whose instance is gone ends the check at
                        // once with DeletedLinkedFileInstance.
                        Instance link_el = null;
                        if (!string.IsNullOrWhiteSpace(this.CuttingElement.LinkedDocInstancesGUID))
                        {
                            link_el = docManager.DocH.GetRVTInstanceForCuttingElement(this) as Instance;
                            if (link_el == null)
                            {
                                changeType = ElementChangeType.DeletedLinkedFileInstance;
                                return changeType;
                            }
                        }

                        // A null cutting element, with any recorded link still present, gives
                        // DeletedLinkedWindow.
                        if (this.CuttingElement.oElement == null)
                        {
                            changeType = ElementChangeType.DeletedLinkedWindow;
                        }
                        else
                        {
                            // Dimensions changed
                            if (!StructuralOpeningUtils.CheckIfExistsGoodOpening(this.CuttingElement.oElement, new List<Element>() { this.oElement }))
                            {
                                // ChangeDimension is provisional: a host change replaces it, and
                                // an invalid position turns it into ChangePositionSize, while a
                                // position-only change gives ChangePosition.
                                changeType = ElementChangeType.ChangeDimension;
                            }

                            // Position changed
                            if (this.HostElement.oElement != null)
                            {
                                // The host is compared by UniqueId, ignoring case, as in the
                                // joined branch, and a different host gives ChangeHost.
                                ElementInfoCS hostInfOnInsertion = ElementInfoCS.GetHostData(this.oElement);
                                if (hostInfOnInsertion != null && hostInfOnInsertion.HostElement != null &&
                                    this.HostElement.oElement != null &&
                                    hostInfOnInsertion.HostElement.UniqueId.ToLower() != this.HostElement.oElement.UniqueId.ToLower())
                                {
                                    changeType = ElementChangeType.ChangeHost;
                                }
                                else
                                {
                                    // The window location is taken into main document coordinates
                                    // before StructuralOpeningUtils.IsValidPosition checks it
                                    // against the opening and the host wall.
                                    var ptCuttingElementLocation = LocationUtils.GetLocationPointPoint(this.CuttingElement.oElement);
                                    var pt = link_el == null ?
                                        ptCuttingElementLocation :
                                        link_el.GetTransform().OfPoint(ptCuttingElementLocation);

                                    if (!StructuralOpeningUtils.IsValidPosition(
                                        this.oElement,
                                        pt,
                                        this.HostElement.oElement as Wall,
                                        out _))
                                    {
                                        if (changeType == ElementChangeType.ChangeDimension)
                                        {
                                            changeType = ElementChangeType.ChangePositionSize;
                                        }
                                        else
                                        {
                                            changeType = ElementChangeType.ChangePosition;
                                        }
                                    }
                                }
                            }
                            else if (!CollectionUtils.IsNullOrEmptyIList(
                                ModelDataAnalyzerOld.FindValidWallsForCuttingWindow(
                                    docManager.DocH.CurrentProjectDocument,
                                    this.CuttingElement.oElement,
                                    link_el,
                                    null)))
                            {
                                // When the recorded host is gone, the pair becomes ChangeHost if
                                // FindValidWallsForCuttingWindow still finds a wall for the
                                // window, and Delete if it finds none; either result replaces any
                                // ChangeDimension set above.
                                changeType = ElementChangeType.ChangeHost;
                            }
                            else
                            {
                                changeType = ElementChangeType.Delete;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return changeType;
        }

        /// <summary>
        /// Applies the state found by DefineStructuralChange. Add inserts a new opening, records
        /// its UniqueId, family and type name, and Id, resets the state to None and reports
        /// Inserted. Every state other than None, Delete and Add goes to UpdateStructuralPair and
        /// reports Updated. The method returns false when mda or its DocManager is null, for None
        /// and Delete, when openingFs's category differs from the cutting element's, and when
        /// insertion creates no element.
        /// </summary>
        public bool InsertUpdateStructuralOpening(ModelDataAnalyzerOld mda, Autodesk.Revit.DB.FamilySymbol openingFs, ref ElementChangeTypeResult changeResult)
        {
            if (mda != null && mda.DocManager != null)
            {
                if (this.PairStateType != ElementChangeType.None)
                {
                    switch (this.PairStateType)
                    {
                        case ElementChangeType.None:
                        case ElementChangeType.Delete:
                            break;
                        case ElementChangeType.Add:
                            // Если тип элемента для отверстия не всегда совпадает с встраиваемым элементом, то будет грузиться не то семейство (проверка на это)
                            try
                            {
                                // An exception in this category check is swallowed and insertion
                                // goes ahead.
                                if (openingFs != null && openingFs.Category.Id.IntegerValue != this.CuttingElement.Category.Id)
                                {
                                    return false;
                                }
                            }
                            catch { }

                            this.AddStructuralOpening(mda, openingFs);

                            // PairStateType stays Add when no element was created, and
                            // FindStructuralChanges leaves Add states alone.
                            if (this.oElement != null)
                            {
                                this.PairStateType = ElementChangeType.None;
                                changeResult = ElementChangeTypeResult.Inserted;

                                this.GUID = this.oElement.UniqueId;
                                this.FamilyAndType = ElementInfoUtils.GetFamilyAndTypeName(this.oElement);
                                this.Id = oElement.Id.IntegerValue;

                                return true;
                            }

                            break;
                        default:
                            this.UpdateStructuralPair(mda);
                            changeResult = ElementChangeTypeResult.Updated;
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Creates the structural opening through InsertStructuralOpening when a family symbol is
        /// given. The host id it fills is discarded, and an exception leaves oElement as it was
        /// before the call.
        /// </summary>
        public void AddStructuralOpening(ModelDataAnalyzerOld mda, Autodesk.Revit.DB.FamilySymbol openingFs)
        {
            try
            {
                if (openingFs != null)
                {
                    string hostId = "";

                    this.oElement = this.InsertStructuralOpening(mda, openingFs, ref hostId);
                }
            }
            catch
            {
            }
        }
    }
}
