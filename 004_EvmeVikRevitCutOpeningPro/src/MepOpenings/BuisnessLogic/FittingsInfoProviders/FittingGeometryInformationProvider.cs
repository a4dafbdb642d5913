/*
 * Works out a fitting's bounding width, height and axis line from its solid geometry, then narrows
 * them to the part of the fitting that lies inside a host element. FillFittingElementsInfo drives
 * the flow in three steps. First, Provide measures the whole fitting and caches the result by
 * UGUID. Next, AssignInitialFittingInfoForPair copies those values into the pair. Last,
 * CalculateActualDimensions clips the fitting's points between the host's front and back faces and
 * measures again. The same FittingGeometryInfo instance is held by the cache and by the pair, so
 * changes made in the last step are also seen by later cache hits.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.BimCore.Models.BimElement;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Extensions;
using EvmeVik.MepUtils;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers.FittingsInfoProviders;
using EvmeVik.Revit.Extentions.InsertElements;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.ElementUtils;
using MepCurveWHVectors = EvmeVik.Revit.Extentions.InsertElements.InsertElements.MepCurveWHVectors;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.FittingsInfoProviders
{
    /// <summary>
    /// Сервис, рассчитывающий габариты участков коробов
    /// </summary>
    public class FittingGeometryInformationProvider
    {
        /// <summary>
        /// Supplies the BimParser providers and the transform functions that map vectors and curves
        /// into the pair's coordinates.
        /// </summary>
        private CoBimCoreManager _coCore;

        /// <summary>
        /// Entries are written only when Provide measures every value. A stored null is treated as
        /// a miss and computed again.
        /// </summary>
        private Dictionary<string, FittingGeometryInfo> _cached =
            new Dictionary<string, FittingGeometryInfo>();
        public FittingGeometryInformationProvider(CoBimCoreManager docH)
        {
            _coCore = docH;
        }


        /// <summary>
        /// Providing initial dimensions information for fitting
        /// </summary>
        /// <param name="pair"></param>
        /// <returns></returns>
        public ElementPair FillFittingElementsInfo(ElementPair pair)
        {


            // Any exception is swallowed, and the pair is returned with whatever fields were set
            // before the failure.
            try
            {
                FittingGeometryInfo fittingGeometryInfo =
                    Provide(new ElementAndDocInstance()
                    {
                        DocInst = pair.CuttingElement.DocInfo.LinkDocInst,
                        E = pair.CuttingElement.oElement
                    });
                // A null result means the geometry could not be measured, and the pair is then
                // left untouched.
                if (fittingGeometryInfo != null)
                {
                    AssignInitialFittingInfoForPair(pair, fittingGeometryInfo);
                    // Must run after the assignment above, because it reads
                    // pair.CuttingElement.FittingGeometryInfo, pair.WHV and
                    // pair.CurrentElementForm.
                    CalculateActualDimensions(pair);
                }
            }
            catch (Exception e)
            {
            }

            // Returns the same pair instance it was given, now changed in place.
            return pair;
        }

        /// <summary>
        /// Необходимо рассчитать габариты фитинга, чтобы составить линию для создания Dummy
        /// </summary>
        /// <param name="fittingBimElement"></param>
        /// <returns></returns>
        public FittingGeometryInfo Provide(ElementAndDocInstance fittingBimElement)
        {
            // Stays null when any guard below fails or an exception is thrown; nothing is cached
            // in those cases.
            FittingGeometryInfo info = null;
            try
            {
                // A cache hit returns the shared instance, which may already carry vectors and a
                // centre changed by CalculateActualDimensions.
                if (_cached.ContainsKey(fittingBimElement.UGUID)&&_cached[fittingBimElement.UGUID]!=null)
                {
                    info = _cached[fittingBimElement.UGUID];
                }
                else { 
                    //элемент фитинга
                    var fitting = fittingBimElement.E;
                    
                    // Elements that are not a FamilyInstance give null.
                    if (fitting is FamilyInstance fi)
                    {

                        //коннекторы фитинга
                        var connectors = fi.GetConnectors();

                        // Each nested check below ends with a null result if its list is null or
                        // empty.
                        if (!connectors.IsNullOrEmptyIList())
                        {

                            //солиды фитинга
                            var solids = SolidUtilities.GetSolids(fittingBimElement.E);

                            if (!solids.IsNullOrEmptyIList())
                            {

                                //грани фитинга
                                var faces = solids.GetFaces();

                                if (!faces.IsNullOrEmptyIList())
                                {

                                    //ривый контур линий фитинга
                                    var points = faces.GetPointsOfFaceEadges().GetDistinctPoints()?.ToList();

                                    // Holds the distinct corner points of every face edge of all
                                    // the solids, which every later measurement works from.
                                    if (!points.IsNullOrEmptyIList())
                                    {

                                        //точка расположения фитинга
                                        var lp = fi.GetLocationPointPoint();

                                        //коннектор соответствующий ориентации фитинга 
                                        var conn = connectors.Find(x => (fi.HandOrientation).AreEqual(x.CoordinateSystem.BasisZ));// так как боксы могут иметь 2 направленности, как симетричные начало и конец боксов, поэтому подходят два коннектора Start и End
                                        // If no connector's Z axis matches HandOrientation
                                        // exactly, the search is repeated allowing the opposite
                                        // direction.
                                        if(conn==null)//не исключительная ситуация, например фитинг с ровной сикамой, независимо от коннектора
                                            conn = connectors.Find(x => (fi.HandOrientation).AreEqualInAnyDirection(x.CoordinateSystem.BasisZ));
                                        MepCurveWHVectors vectors = null;
                                        // With a connector, width comes from its X axis, height
                                        // from its Y axis, and the basis from its Z axis, so the
                                        // axis direction follows that connector.
                                        if (conn!=null)//не исключительная ситуация, например фитинг с с висячей вилочкой, независимо от коннектора
                                        {
                                            vectors = new MepCurveWHVectors(conn.CoordinateSystem.BasisX, conn.CoordinateSystem.BasisY);
                                            vectors.BasisVector = conn.CoordinateSystem.BasisZ;
                                            vectors.Connector = conn;
                                        }
                                        else//совсем исключительная ситуация, например переход в фитинге, например Flat Oval Transition - Tapered Roof.rfa
                                        {
                                            // Without a connector, width is FacingOrientation,
                                            // height is Facing × Hand, and the basis is
                                            // HandOrientation.
                                            vectors = new MepCurveWHVectors(fi.FacingOrientation, fi.FacingOrientation.CrossProduct(fi.HandOrientation));
                                            vectors.BasisVector = fi.HandOrientation;
                                        }
                                        //BisisVector we assign from connector - to have aware positions start to end
                                        
                                        
                                        //строим срезающую линию параллельно Width через расположение, режет по наиболее простому направлению, на разницу ширины не оказывает влияния
                                        var widthCutCurve = lp.NewLine(vectors.WidthVector);

                                        //выбираем наиболее удаленные точки на этой линии
                                        var pointsWidthCut = points.GetOnCurve(widthCutCurve).GetMostDistantTwoPoints();
                                        // Width is the distance between the two farthest points
                                        // that GetOnCurve keeps on the line through lp along the
                                        // width vector. For example, points 0.3 ft either side of
                                        // lp give a width of 0.6 ft. Any exception here is caught
                                        // below, and the result is null.
                                        var width = pointsWidthCut[0].DistanceTo(pointsWidthCut[1]);


                                        //строим срезающую линию параллельно Height через расположение, режет по наиболее простому направлению, на разницу ширины не оказывает влияния
                                        var heightCutCurve = lp.NewLine(vectors.HeigthVector);

                                        //выбираем наиболее удаленные точки на этой линии
                                        var pointsHeightCut = points.GetOnCurve(heightCutCurve).GetMostDistantTwoPoints();
                                        // Height is measured the same way along the height vector
                                        // through lp.
                                        var height = pointsHeightCut[0].DistanceTo(pointsHeightCut[1]);

                                        //строим 2-е срезающие линии которые можно будет использовать для построения габаритной линии
                                        //1я через ближнюю точку в Width линии
                                        var heightCutCurve1 = pointsWidthCut[0].NewLine(vectors.HeigthVector);

                                        //2я через дальнюю точку в Width линии 
                                        var heightCutCurve2 = pointsWidthCut[1].NewLine(vectors.HeigthVector);

                                        //3я через ближнюю точку в Heigth линии
                                        var widthtCutCurve1 = pointsHeightCut[0].NewLine(vectors.WidthVector);

                                        //4я через дальнюю точку в Heigth линии 
                                        var widthCutCurve2 = pointsHeightCut[1].NewLine(vectors.WidthVector);

                                        //4 пересечения линий образуют нам 2 противоположных точки габарита
                                        var middlePointGeometry = new List<XYZ>() { heightCutCurve1.GetIntersectionPoint(widthtCutCurve1), heightCutCurve1.GetIntersectionPoint(widthCutCurve2), heightCutCurve2.GetIntersectionPoint(widthtCutCurve1), heightCutCurve2.GetIntersectionPoint(widthCutCurve2) }.GetMiddlePoint();

                                        //середина расчетного прямоугольника-габарита
                                        var middlePointCurve = middlePointGeometry.NewLine(fi.HandOrientation);


                                        // The line through the rectangle's centre along
                                        // HandOrientation meets the fitting's end points, and the
                                        // two farthest of them bound the fitting along its axis.
                                        var twenter8Points = points.GetOnCurve(middlePointCurve).GetMostDistantTwoPoints();
                                        // Sorting along HandOrientation makes the line run in that
                                        // direction.
                                        var d28points = twenter8Points.OrderPoints(fi.HandOrientation);
                                        // This curve is in the fitting's own document coordinates;
                                        // TransformPairLcFunc maps it for the pair later.
                                        var dummyLocCurveUnadjusted = d28points[0].NewLine(d28points[1], true);//всегда должен быть Dummy участком между фитингами

                                        //создаем габариты фитинга
                                        var fittingDimensionsInfo = new DimensionsInfo(height, width, 0, DimensionsSource.Fitting);
                                        // AdjustedDummyLocationCurve and AdjustedDimensions are
                                        // left unset here; CalculateActualDimensions fills them.
                                        info = new FittingGeometryInfo()
                                        {
                                            Fitting = fittingBimElement,
                                            LP = lp,
                                            GeometryCenterPoint = middlePointGeometry,
                                            Connectors = connectors,
                                            Solids = solids,
                                            Faces = faces,
                                            Points = points,
                                            DummyLocationCurve = dummyLocCurveUnadjusted,
                                            WhVectors = vectors,
                                            SolidDimensions = fittingDimensionsInfo
                                        };
                                        // Reached only when every step succeeded, so the cache
                                        // never gets a half-built entry from this branch.
                                        _cached[fittingBimElement.UGUID] = info;
                                    }
                                }
                            }
                        }
                    }   
                }                
            }
            catch (Exception e)
            {
            }
            // Returns null on any failure; callers check for it.
            return info;
        }

        /// <summary>
        /// Recomputes the pair's dimensions and location line from only the part of the fitting
        /// between the host's front and back faces. It needs AssignInitialFittingInfoForPair to
        /// have run first.
        /// </summary>
        private void CalculateActualDimensions(ElementPair pair)
        {

            // Any exception is swallowed, and the pair keeps the values set by
            // AssignInitialFittingInfoForPair.
            try
            {
                // Asks the host datum provider for face and vector data, using a list that holds
                // only this pair's cutting element.
                var firToDowHostInterDatumDims =
                    _coCore.BimParser.InitialHostDatumInfoForFittingsProvider
                        .Provide(new ElementPairAndCuttingElement(pair,
                            new List<CuttingElement>()
                            {
                                pair.CuttingElement
                            }));

                if (firToDowHostInterDatumDims != null)
                {
                    // Index 0 and index 1 are read below; a list with one face throws, and the
                    // catch leaves the pair as it was.
                    if (!firToDowHostInterDatumDims.FrontBackFaces.IsNullOrEmptyIList())
                    {
                        // Host vectors replace the fitting's only when the host basis is parallel,
                        // either way, to the fitting's width or height vector. Otherwise the
                        // fitting's own vectors are kept.
                        if (firToDowHostInterDatumDims.WhVectorsResult.WhVectors.BasisVector.
                                AreEqualInAnyDirection(pair.CuttingElement.FittingGeometryInfo.WhVectors
                                                           .WidthVector) ||
                            firToDowHostInterDatumDims.WhVectorsResult.WhVectors.BasisVector.
                                AreEqualInAnyDirection(pair.CuttingElement.FittingGeometryInfo.WhVectors.HeigthVector))
                        {
                            // This changes the shared FittingGeometryInfo, so the cached entry
                            // gets the host vectors too.
                            pair.CuttingElement.FittingGeometryInfo.WhVectors =
                                firToDowHostInterDatumDims.WhVectorsResult.WhVectors;

                            // The pair's transformed width and height vectors are rebuilt at once
                            // so they match the new WHV.
                            pair.WHV = firToDowHostInterDatumDims.WhVectorsResult.WhVectors;

                            pair.WidthVector =
                                new XYZPoint(_coCore.BimParser.TransformPairVecFunc(pair, pair.WHV.WidthVector));

                            pair.HeightVector =
                                new XYZPoint(_coCore.BimParser.TransformPairVecFunc(pair, pair.WHV.HeigthVector));
                        }

                        

                        var frontFace = firToDowHostInterDatumDims.FrontBackFaces[0];
                        var backFace = firToDowHostInterDatumDims.FrontBackFaces[1];
                        // Takes fitting points between the two faces, plus the points where each
                        // face cuts the fitting's faces, which together outline the fitting
                        // clipped to the host.
                        var innerPoints =
                            pair.CuttingElement.FittingGeometryInfo.Points
                                .FindPointsBetweenFaces(frontFace, backFace).ToList();

                        innerPoints.AddRange(frontFace
                            .CollectIntersections(pair.CuttingElement.FittingGeometryInfo.Faces)
                            .GetAllPoints());
                        innerPoints.AddRange(backFace
                            .CollectIntersections(pair.CuttingElement.FittingGeometryInfo.Faces)
                            .GetAllPoints());


                        // If no points are found, nothing on the pair or the fitting info is
                        // changed.
                        if (!innerPoints.IsNullOrEmptyIList())
                        {
                            //строим срезающую линию параллельно Width через расположение, режет по наиболее простому направлению, на разницу ширины не оказывает влияния
                            var widthCutCurve =
                                pair.CuttingElement.FittingGeometryInfo.GeometryCenterPoint.NewLine(
                                    pair.CuttingElement.FittingGeometryInfo
                                        .WhVectors.WidthVector);

                            //выбираем наиболее удаленные точки на этой линии
                            var pointsWidthCut = innerPoints.GetOnCurve(widthCutCurve)
                                .GetMostDistantTwoPoints();
                            // Measured through GeometryCenterPoint rather than lp, so the clipped
                            // outline is cut through its own centre from the earlier run.
                            var width = pointsWidthCut[0].DistanceTo(pointsWidthCut[1]);

                            //строим срезающую линию параллельно Height через расположение, режет по наиболее простому направлению, на разницу ширины не оказывает влияния
                            var heightCutCurve =
                                pair.CuttingElement.FittingGeometryInfo.GeometryCenterPoint.NewLine(
                                    pair.CuttingElement.FittingGeometryInfo
                                        .WhVectors.HeigthVector);

                            //выбираем наиболее удаленные точки на этой линии
                            var pointsHeightCut = innerPoints.GetOnCurve(heightCutCurve)
                                .GetMostDistantTwoPoints();
                            // Height is measured the same way along the height vector.
                            var height = pointsHeightCut[0].DistanceTo(pointsHeightCut[1]);

                            //строим 2-е срезающие линии которые можно будет использовать для построения габаритной линии
                            //1я через ближнюю точку в Width линии
                            var heightCutCurve1 =
                                pointsWidthCut[0].NewLine(
                                    pair.CuttingElement.FittingGeometryInfo.WhVectors.HeigthVector);

                            //2я через дальнюю точку в Width линии 
                            var heightCutCurve2 =
                                pointsWidthCut[1].NewLine(pair.CuttingElement.FittingGeometryInfo.WhVectors
                                    .HeigthVector);

                            //3я через ближнюю точку в Heigth линии
                            var widthtCutCurve1 = pointsHeightCut[0].NewLine(
                                pair.CuttingElement.FittingGeometryInfo.WhVectors.WidthVector);

                            //4я через дальнюю точку в Heigth линии 
                            var widthCutCurve2 = pointsHeightCut[1].NewLine(pair.CuttingElement.FittingGeometryInfo
                                .WhVectors.WidthVector);

                            //4 пересечения линий образуют нам 2 противоположных точки габарита
                            var middlePointGeometry = new List<XYZ>()
                            {
                                heightCutCurve1.GetIntersectionPoint(widthtCutCurve1),
                                heightCutCurve1.GetIntersectionPoint(widthCutCurve2),
                                heightCutCurve2.GetIntersectionPoint(widthtCutCurve1),
                                heightCutCurve2.GetIntersectionPoint(widthCutCurve2)
                            }.GetMiddlePoint();

                            //середина расчетного прямоугольника-габарита
                            var middlePointCurve = middlePointGeometry.NewLine(pair.WHV.BasisVector);
                            // Both branches give a curve directed along pair.WHV.BasisVector.
                            Curve dummyLocCurveUnadjusted;
                            // If the counts match, the line runs between the points where the
                            // centre line meets the front and back faces. Otherwise it runs
                            // between the two farthest clipped points on that line.
                            if (innerPoints.Count == pair.CuttingElement.FittingGeometryInfo.Points.Count)
                            {
                                var pointOnFirstFace =
                                    middlePointCurve.GetIntersectionPoint(frontFace).FirstOrDefault();
                                var pointOnSecondFace =
                                    middlePointCurve.GetIntersectionPoint(backFace).FirstOrDefault();
                                dummyLocCurveUnadjusted = pointOnFirstFace.NewLine(pointOnSecondFace, true);
                                // Reversed so the line always points along the basis vector.
                                if (!dummyLocCurveUnadjusted.Direction().AreEqual(pair.WHV.BasisVector))
                                {
                                    dummyLocCurveUnadjusted = dummyLocCurveUnadjusted.CreateReversed();
                                }
                            }
                            else
                            {
                                var twenter8Points = innerPoints.GetOnCurve(middlePointCurve)
                                    .GetMostDistantTwoPoints();
                                // Sorting along the basis vector sets the line's start and end.
                                var d28points = twenter8Points.OrderPoints(pair.WHV.BasisVector);
                                dummyLocCurveUnadjusted = d28points[0].NewLine(d28points[1], true);
                                //всегда должен быть Dummy участком между фитингами
                            }

                            // For round openings, both values become the rectangle's diagonal. For
                            // example, width 0.6 and height 0.8 give 1.0.
                            if (pair.CurrentElementForm == OpeningShape.Round)
                            {
                                width = height = Math.Sqrt(Math.Pow(height, 2) + Math.Pow(width, 2)); //new diametr
                            }

                            //создаем габариты фитинга
                            var fittingDimensionsInfo = new DimensionsInfo(height, width, 0,
                                DimensionsSource.Fitting);
                            // Writing the new centre back to the shared info means a repeated call
                            // measures from this centre.
                            pair.CuttingElement.FittingGeometryInfo.GeometryCenterPoint = middlePointGeometry;
                            pair.CuttingElement.FittingGeometryInfo.AdjustedDummyLocationCurve =
                                dummyLocCurveUnadjusted;
                            // Overwrites the solid-based dimensions that
                            // AssignInitialFittingInfoForPair put on the pair.
                            pair.Dimentions = fittingDimensionsInfo;
                            var adjusted =
                                _coCore.BimParser.TransformPairLcFunc(pair, dummyLocCurveUnadjusted);
                            // Only LocationLine is replaced; LocationLineFitting keeps the initial
                            // full-fitting line.
                            pair.CuttingElement.LocationLine = new LinePoints(adjusted.GetEndPoint(0),
                                adjusted.GetEndPoint(1));
                            pair.CuttingElement.FittingGeometryInfo.AdjustedDimensions = fittingDimensionsInfo;
                        }
                    }
                }
            }
            catch (Exception e)
            {

            }
        }



        /// <summary>
        /// Seeds the pair and its cutting element with the whole-fitting measurements from Provide.
        /// It also sets the shape, the vectors and the location lines that
        /// CalculateActualDimensions then reads or replaces.
        /// </summary>
        public void AssignInitialFittingInfoForPair(ElementPair pair, FittingGeometryInfo fittingGeometryInfo)
        {
            // Stores a reference to the cached instance, not a copy.
            pair.CuttingElement.FittingGeometryInfo = fittingGeometryInfo;
            pair.CuttingElement.FittingDimentions = fittingGeometryInfo.SolidDimensions;
            pair.CuttingElement.FittingLp = new XYZPoint(fittingGeometryInfo.LP);
            pair.FillInsulationThicness(pair.CuttingElement.oElement);
            pair.Dimentions = fittingGeometryInfo.SolidDimensions;
            pair.CuttingElement.Dimensions = fittingGeometryInfo.SolidDimensions;
            // The shape comes from the cached shape provider keyed by UniqueGuidByLinkInstance.
            // CurrentElementForm starts equal to it and is what decides the round diameter later.
            pair.ElementForm = _coCore.BimParser.ShapeByCuttingElementCachedProvider.Provide(pair);
            pair.CurrentElementForm = pair.ElementForm;
            pair.WHV = fittingGeometryInfo.WhVectors;
            // Vectors are mapped into the pair's coordinates by TransformPairVecFunc before being
            // stored.
            pair.WidthVector =
                new XYZPoint(_coCore.BimParser.TransformPairVecFunc(pair, pair.WHV.WidthVector));


            pair.HeightVector =
                new XYZPoint(_coCore.BimParser.TransformPairVecFunc(pair, pair.WHV.HeigthVector));

            // The initial axis line is mapped the same way from the fitting's coordinates.
            var adjustedInitialDummyLocationCurve =
                _coCore.BimParser.TransformPairLcFunc(pair, fittingGeometryInfo.DummyLocationCurve);

            // LocationLine and LocationLineFitting start from the same ends; only LocationLine is
            // later replaced by the clipped line.
            pair.CuttingElement.LocationLine = new LinePoints(adjustedInitialDummyLocationCurve.GetEndPoint(0), adjustedInitialDummyLocationCurve.GetEndPoint(1));

            pair.CuttingElement.LocationLineFitting = new LinePoints(adjustedInitialDummyLocationCurve.GetEndPoint(0), adjustedInitialDummyLocationCurve.GetEndPoint(1));
        }


    }
}
