/*
 * Derives, for the cutting element of an element pair, the data used to create an IFC element: two
 * location points along the element's axis, a round or rectangular shape, one or two dimensions,
 * and a pair of width/height vectors. FillIfcElementData calls Provide, which calls
 * GetInsertElementData; that method picks a parser from the element's face count and face types,
 * and each parser returns a filled InsertElementData or null, with exceptions swallowed into null.
 * When a parser leaves the width/height vectors unset, Provide takes them from the element's
 * transform and, for rectangular and oval shapes, remeasures both dimensions between bounding
 * planes. Only results that end up with width/height vectors are returned, and FillIfcElementData
 * flags the pair as excluded when there is none.
 */
using EvmeVik.Common.Tools;
using EvmeVik.Common.ValueProviders.BoundingBoxes.Implementations;
using EvmeVik.Common.ValueProviders.BoundingBoxes.Interfaces;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Extensions;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.GlobalParameters;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.Common.StorageClasses;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using EvmeVik.Utilities;
using EvmeVik.Utilities.Comparers;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using static EvmeVik.Geometry.FaceUtils;
using static EvmeVik.Geometry.ProjectionUtils;
using static EvmeVik.GeometryAnalyzer.Analyzers.CurvesAnalyzer;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers
{
    /// <summary>
    /// Объект получения информации для создания объектов IFC.<br/>
    /// При необходимости <see cref="InsertElementData"/> <br/>
    /// DI через конструктор <see cref="IfcInsertElementDataProvider(CoBimCoreManager)"/>
    /// </summary>
    public class IfcInsertElementDataProvider : IIfcInsertElementDataProvider, IValueProvider<ElementPairAndCuttingElement, InsertElementData>
    {
        /// <summary>
        /// Document handle; it is only used in the constructor to build the host datum chain.
        /// </summary>
        private readonly CoBimCoreManager _docH;

        /// <summary>
        /// Объект парсинга граней
        /// </summary>
        private readonly IBoundingPlanesParser _boundingPlanesParser;
        /// <summary>
        /// Объект сбора информации о всесх гранях элемента
        /// </summary>
        private readonly IValueProvider<List<Solid>, List<FaceInfo>> _faceCollector;
        /// <summary>
        /// Объект извелчения объединенных геометто
        /// </summary>
        private readonly ISolidExtractor _solidExtractor;

        /// <summary>
        /// Maps a curve of the cutting element into the host's coordinates for a given pair; it is
        /// applied to each edge before the host intersection test.
        /// </summary>
        private readonly Func<ElementPair, Curve, Curve> _transformPairLcFunc;
        /// <summary>
        /// Resolves the host datum for a pair; GetEdgeByIntersectingWihtHost passes the result on
        /// with an 'as' cast to HostObjectDatumInfo, so any other implementation reaches
        /// FindIntersections as null.
        /// </summary>
        private readonly IValueProvider<ElementPair, IHostDatumInfo> _hostDatumInfoProvider;

        /// <summary>
        /// Only the document handle is injected; the bounding-plane parser, face collector, solid
        /// extractor and host datum chain are created here, so every instance works with the same
        /// fixed implementations.
        /// </summary>
        public IfcInsertElementDataProvider(CoBimCoreManager docH)
        {
            _docH = docH;
            _boundingPlanesParser = new BoundingPlanesParser();
            _faceCollector = new SimpleFaceInfoCollectorFromSolids();
            _solidExtractor = new JoinedSolidExtractorIFC();
            _transformPairLcFunc = ElementPairUtils.GetTransformeLcToHostCoordinates;
            _hostDatumInfoProvider = new HostDatumChainFactory().Construct(_docH);
        }

        /// <summary>
        /// Заполнение строк для выполнения транзакций создания объекта IFC
        /// </summary>
        /// <param name="args">зависимости необходимые для выполнения</param>
        public bool FillIfcElementData(ElementPairAndCuttingElement args)
        {
            // Provide returns either data whose WHVectors are set or null, so the branches below
            // only tell those two cases apart.
            args.Ce.IFCElementData = Provide(args);
            if (args.Ce.IFCElementData == null)
            {
                // Without usable data, the pair is flagged so that the cutting element is treated
                // as an unsupported element.
                args.Pair.ExcludeCategory = Enums.ExcludeCategory.NotSupportedElement;
                args.Pair.ExcludeReason = Enums.ExcludeReason.NotSupportedCuttingElement;
            }
            else if(args.Ce.IFCElementData.WHVectors != null)
            {
                // Only Round maps to a round profile; Rectangular and Oval shapes both get a
                // rectangular profile.
                if(args.Ce.IFCElementData.Shape == Shape.Round)
                {
                    args.Ce.ProfileShape = ProfileShape.Round;
                }
                else
                {
                    args.Ce.ProfileShape = ProfileShape.Rectangular;
                }

                // The category is taken from the cutting element, which by now has its profile
                // shape assigned, together with the pair's element form.
                args.Ce.ElementCategory = GlobalParametersOpenings.GetElementCategoryEnumByPelreLiaCutElement(args.Ce, args.Pair.ElementForm);
                
            }

            // True exactly when data was stored on the cutting element.
            return args.Ce.IFCElementData != null;
        }

        /// <inheritdoc cref="GetInsertElementData(ElementPairAndCuttingElement)"/>
        public InsertElementData Provide(ElementPairAndCuttingElement args)
        {
            // Parsers that already fill WHVectors (the FaceInfo-based ones and the basis-vector
            // rectangular one) are returned untouched; GetShape_Round, GetShape_Round_Revit and
            // the fallback of GetShape_Rectangular leave them null and are completed below.
            InsertElementData ifcData = GetInsertElementData(args);
            if(ifcData != null)
            {
                if(ifcData.WHVectors == null)
                {
                    // The vectors come from the element's own transform axes, and an exactly
                    // parallel axis is required here, with no nearest-angle fallback.
                    ifcData.WHVectors = CalculateWHVectors(ifcData);
                    if(ifcData.WHVectors != null)
                    {
                        // Dimensions are only remeasured once the vectors exist, because the
                        // bounding-plane measurement builds its search directions from them.
                        ifcData = CorrectDimensionsByTransform(ifcData);
                    }
                }

                // Data whose vectors could not be found is dropped, so any non-null result always
                // carries WHVectors.
                if(ifcData.WHVectors != null)
                {
                    return ifcData;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the transform of CreatedFrom, so that property must be set before the call; the
        /// result is null for elements that are neither a FamilyInstance nor a DirectShape, or when
        /// no axis fits.
        /// </summary>
        private MepCurveWHVectors CalculateWHVectors(InsertElementData ifcData, bool includeByAngle = false)
        {
            Transform tr = GetTransform(ifcData.CreatedFrom);
            if(tr != null)
            {
                // The element axis runs from the first to the second location point; its sense
                // does not matter, since the axes are compared in either direction.
                XYZ lcDir = ifcData.LocationPoints.Point0.GetVector(ifcData.LocationPoints.Point1);
                return GenerateByPriority(tr, lcDir, includeByAngle);
            }

            return null;
        }

        /// <summary>
        /// Picks the transform axis that lies along the element axis and returns the other two as
        /// the width/height pair, trying Z, then X, then Y; e.g. lcDir (0,0,-5) with an identity
        /// transform matches BasisZ and yields BasisX and BasisY.
        /// </summary>
        private MepCurveWHVectors GenerateByPriority(
            Transform tr,
            XYZ lcDir,
            bool includeByAngle)
        {
            if(tr.BasisZ.AreEqualInAnyDirection(lcDir))
            {
                return new MepCurveWHVectors(tr.BasisX, tr.BasisY);
            }
            else if(tr.BasisX.AreEqualInAnyDirection(lcDir))
            {
                // With X along the element axis the pair is Y and Z; with Y below it is X and Z.
                return new MepCurveWHVectors(tr.BasisY, tr.BasisZ);
            }
            else if(tr.BasisY.AreEqualInAnyDirection(lcDir))
            {
                return new MepCurveWHVectors(tr.BasisX, tr.BasisZ);
            }
            else if(includeByAngle)
            {
                // Only when no axis is parallel and includeByAngle is set, the axis with the
                // smallest GetMinAngle to lcDir is chosen; OrderBy is stable, so on equal angles
                // the earlier entry wins in the order Z, X, Y.
                List<Tuple<double, MepCurveWHVectors>> pairs = new List<Tuple<double, MepCurveWHVectors>>();
                pairs.Add(new Tuple<double, MepCurveWHVectors>(tr.BasisZ.GetMinAngle(lcDir), new MepCurveWHVectors(tr.BasisX, tr.BasisY)));
                pairs.Add(new Tuple<double, MepCurveWHVectors>(tr.BasisX.GetMinAngle(lcDir), new MepCurveWHVectors(tr.BasisY, tr.BasisZ)));
                pairs.Add(new Tuple<double, MepCurveWHVectors>(tr.BasisY.GetMinAngle(lcDir), new MepCurveWHVectors(tr.BasisX, tr.BasisZ)));

                return pairs.OrderBy(x => x.Item1).FirstOrDefault()?.Item2;
            }

            // With no parallel axis and includeByAngle off, callers get null and either use their
            // own fallback or drop the data.
            return null;
        }

        /// <summary>
        /// Round shapes keep the dimensions their parser measured; rectangular and oval shapes get
        /// both dimensions replaced by bounding-plane distances.
        /// </summary>
        private InsertElementData CorrectDimensionsByTransform(InsertElementData ifcData)
        {
            Shape shape = ifcData.Shape;
            if(shape == Shape.Rectangular || shape == Shape.Oval)
            {
                CalculateDimensionsByBoundingPlanes(ifcData);
            }

            return ifcData;
        }

        /// <summary>
        /// Вычисляет размеры по направлениям трансформации от вычисления габаритов по граням
        /// </summary>
        private void CalculateDimensionsByBoundingPlanes(InsertElementData ifcData)
        {
            // The six search directions are the element axis in both senses plus the height and
            // width vectors in both senses, so LocationPoints and WHVectors must already be set.
            var lcDir = ifcData.LocationPoints.Point0.GetVector(ifcData.LocationPoints.Point1);
            var bpv = new PositionVectors()
            {
                Left = lcDir.Negate(),
                Right = lcDir,
                TableSide = ifcData.WHVectors.HeigthVector.Negate(),
                TopSide = ifcData.WHVectors.HeigthVector,
                FenceSideOp = ifcData.WHVectors.WidthVector,
                FenceSide = ifcData.WHVectors.WidthVector.Negate()
            };

            // The visible solids of CreatedFrom are extracted with an identity transform, so no
            // extra transform is applied to the measured geometry.
            var solidInfos = _solidExtractor.Get(ifcData.CreatedFrom, Transform.Identity, SolidUtilities.GetVisibleSolids);

            var faces = _faceCollector.Provide(solidInfos);

            // When no set of bounding planes is found, the dimensions are left exactly as they
            // were.
            var bp = _boundingPlanesParser.Parse(bpv, faces, Transform.Identity);

            if(bp != null)
            {
                // Each dimension is the distance from one plane's origin to its projection on the
                // opposite plane, i.e. the perpendicular gap to that plane; e.g. two parallel
                // planes 0.4 apart give 0.4 whatever point the origin is.
                ifcData.Dimention0 = bp.Bottom.Origin.DistanceTo(bp.Top.PointProjectionOnPlane(bp.Bottom.Origin));
                ifcData.Dimention1 = bp.Front.Origin.DistanceTo(bp.Back.PointProjectionOnPlane(bp.Front.Origin));
            }
        }

        /// <summary>
        /// A FamilyInstance gives its own transform and a DirectShape a transform from
        /// TransformUtils; any other element type, or an exception from either call, yields null.
        /// </summary>
        private Transform GetTransform(Element cuttingElement)
        {
            try
            {
                if(cuttingElement is FamilyInstance)
                {
                    return (cuttingElement as FamilyInstance)?.GetTransform();
                }
                else if(cuttingElement is DirectShape)
                {
                    return TransformUtils.GetTransformForDirectShape(cuttingElement as DirectShape);
                }
            }
            catch
            {
                // ignored
            }

            return null;
        }

        /// <summary>
        /// Returns the basis axes in the fixed order X, Y, Z and also hands the raw transform back
        /// through tr; GetShapeRectangularByElementsBasisVectors relies on that order to match an
        /// index between a converted and an unconverted call. On an exception the result is null
        /// while tr may already hold the transform.
        /// </summary>
        private List<XYZ> GetTransformVectorsInMainDocument(
            ElementPairAndCuttingElement args,
            ref Transform tr,
            bool transformToMainDocument = true)
        {
            try
            {
                tr = GetTransform(args.Ce.oElement);
                if(tr != null)
                {
                    XYZ vecX = tr.BasisX;
                    XYZ vecY = tr.BasisY;
                    XYZ vecZ = tr.BasisZ;

                    if(transformToMainDocument)
                    {
                        // All three axes are converted with the cutting element's document info so
                        // that they can be compared with the directions of the host-crossing
                        // edges.
                        vecX = args.Ce.DocInfo.OfVectorInMainDocument(tr.BasisX);
                        vecY = args.Ce.DocInfo.OfVectorInMainDocument(tr.BasisY);
                        vecZ = args.Ce.DocInfo.OfVectorInMainDocument(tr.BasisZ);
                    }

                    return new List<XYZ>() { vecX, vecY, vecZ };
                }
            }
            catch
            {
                // ignored
            }

            return null;
        }

        /// <summary>
        /// Chooses a parser from the face count and face types and returns its result with
        /// CreatedFrom set, or null when no parser succeeds or anything throws.
        /// </summary>
        public InsertElementData GetInsertElementData(ElementPairAndCuttingElement args)
        {
            try
            {
                Element cuttingElement = args.Ce.oElement;
                InsertElementData ifcData = null;

                // Both the total count and the number of planar and cylindrical faces decide which
                // parser runs.
                List<Face> faces = args.Ce.oElement.GetFacesAll();
                int facesCount = faces.Count;

                // Six faces with exactly two planar and more than one cylindrical face are first
                // tried as a round element with flat arc-bounded ends; on failure control falls
                // through to the six-face rectangular branch below.
                if(faces.Count == 6)
                {
                    if(faces.FindAll(x => x is PlanarFace).Count == 2)
                    {
                        if(faces.FindAll(x => x is CylindricalFace).Count > 1)
                        {
                            ifcData = TryParsingRoundByPlanarFrontEnd(args);
                            if(ifcData != null)
                                return ifcData;
                        }
                    }
                }

                // More than six faces always end here: the result of TryParsingRoundOrRect is
                // returned as it is, null included, and none of the branches below run.
                if(faces.Count > 6)
                {
                    ifcData = TryParsingRoundOrRect(args);
                    return ifcData;
                }

                // With four faces the two checks cannot both hold, since two cylindrical faces
                // leave at most two planar ones.
                if(facesCount == 4)
                {
                    if(faces
                        .Select(item => new { item, cil = item as CylindricalFace })
                        .Where(b => b.cil != null)
                        .Select(b => b.item)
                        .Count() == 2)
                    {
                        // The FaceInfo-based round parser is tried first; GetShape_Round_Revit is
                        // the fallback that works on the raw Revit faces.
                        ifcData = TryParsingRoundByPlanarFrontEnd(args);
                        if(ifcData == null)
                            ifcData = GetShape_Round_Revit(args.Ce.oElement, faces);
                        else
                            return ifcData;
                    }
                    // A four-face element made only of planar faces goes to the rectangular
                    // parser.
                    if(faces.Select(item => new { item, pf = item as PlanarFace }).Where(b => b.pf != null).Select(b => b.item).Count() == 4)
                    {
                        ifcData = GetShape_Rectangular(args, faces);
                    }
                }
                else if(facesCount == 6)
                {
                    // The host-intersection rectangular parser comes first; if it fails, the
                    // element is read as a prism whose two smallest faces are its ends. Face
                    // counts 0 to 3 and 5 fall to GetShape_Round in the else below.
                    ifcData = GetShape_Rectangular(args, faces);
                    if(ifcData == null)
                        ifcData = TryParsingBySmallerFrontEndFaces(args);
                }
                else
                    ifcData = GetShape_Round(args.Ce.oElement, faces);

                // CreatedFrom is filled here for the parsers that do not set it themselves;
                // Provide needs it for the transform lookup and the bounding-plane measurement.
                if(ifcData != null)
                    ifcData.CreatedFrom = cuttingElement;

                return ifcData;
            }
            catch(Exception)
            {
                // ignored
            }

            return null;
        }

        /// <summary>
        /// Reads an element whose faces split into two edge-count groups, side faces and two
        /// many-edged end faces, and classifies the ends as round, rectangular or, by their
        /// measured extents, one of the two.
        /// </summary>
        private InsertElementData TryParsingRoundOrRect(ElementPairAndCuttingElement args)
        {
            try
            {
                var solidInfos = _solidExtractor.Get(args.Ce.oElement, Transform.Identity, SolidUtilities.GetVisibleSolids);

                List<FaceInfo> faces = _faceCollector.Provide(solidInfos);
                if(!faces.IsNullOrEmptyIList())
                {
                    // Faces are grouped by edge count in ascending order; a twelve-sided prism,
                    // for instance, gives one group of twelve four-edged sides and one group of
                    // two twelve-edged ends.
                    var groupFacesByEdgesCount = faces.GroupBy(x => x.EdgesAll.Count).OrderBy(x => x.Key);
                    if(groupFacesByEdgesCount.Count() == 2)
                    {
                        // The group with the most edges is taken as the ends; both must have more
                        // than four edges and parallel normals in either sense, which keeps plain
                        // boxes out.
                        var endFaces = groupFacesByEdgesCount.LastOrDefault().ToList();
                        if(endFaces.Count == 2 &&
                            endFaces.All(f => f.EdgesAll.Count > 4) &&
                            VectorUtils.IsVectorsEqualAnySideByPointCompare(endFaces[0].N, endFaces[1].N))
                        {
                            // The location runs between the centres of the two end faces.
                            var fCenter = endFaces[0].C;
                            var sCenter = endFaces[1].C;
                            var lcDir = VectorUtils.GetVector(fCenter, sCenter);
                            InsertElementData ifcData = new InsertElementData
                            {
                                LocationPoints = new PointsPair(fCenter, sCenter),
                                CreatedFrom = args.Ce.oElement,
                                Shape = Shape.Round,
                                Category = (BuiltInCategory)args.Ce.oElement.Category.Id.IntegerValue
                            };
                            // Vectors are first taken from an exactly parallel transform axis,
                            // otherwise from the first end face's Y and X vectors; that cast
                            // assumes a planar face, and a non-planar one throws into the catch
                            // and gives null.
                            ifcData.WHVectors = CalculateWHVectors(ifcData);
                            if(ifcData.WHVectors == null)
                            {
                                ifcData.WHVectors = new MepCurveWHVectors(((PlanarFace)endFaces[0].F).YVector, ((PlanarFace)endFaces[0].F).XVector);
                            }

                            if(ifcData.WHVectors != null)
                            {
                                // Ends bounded only by arcs are read as round, using the largest
                                // arc diameter; a zero diameter rejects the data.
                                if(endFaces.All(endFace => endFace.EdgesAllAsCurves.All(edge => edge is Arc)))
                                {
                                    CalculateDiameter(ifcData, endFaces);
                                    
                                    if(!ifcData.Dimention0.IsDoublesEqual(0))
                                        return ifcData;
                                }
                                else if(endFaces.All(endFace => endFace.EdgesAllAsCurves.All(edge => edge is Line)) &&
                                    endFaces[0].EdgesAllAsCurves.AreCurveDirectionWithAngle0or90())
                                {
                                    // Ends bounded only by lines meeting at 0 or 90 degrees are
                                    // rectangular, provided both bounding-plane distances are
                                    // non-zero.
                                    CalculateDimensionsByBoundingPlanes(ifcData);
                                    if(!ifcData.Dimention0.IsDoublesEqual(0) && !ifcData.Dimention1.IsDoublesEqual(0))
                                    {
                                        ifcData.Shape = Shape.Rectangular;
                                        return ifcData;
                                    }
                                }
                                else
                                {
                                    // Any other outline is measured between bounding planes; equal
                                    // distances keep the shape Round and unequal ones make it
                                    // Rectangular, e.g. 0.3 by 0.3 stays round while 0.5 by 0.3
                                    // becomes rectangular.
                                    CalculateDimensionsByBoundingPlanes(ifcData);
                                    if(!ifcData.Dimention0.IsDoublesEqual(0) && !ifcData.Dimention1.IsDoublesEqual(0))
                                    {
                                        if(ifcData.Dimention0.IsDoublesEqual(ifcData.Dimention1))
                                        {
                                            return ifcData;
                                        }
                                        else
                                        {
                                            ifcData.Shape = Shape.Rectangular;
                                            return ifcData;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // When edge counts do not form exactly two groups, the end outlines are
                        // rebuilt from edge loops instead; an element with two groups whose ends
                        // fail the checks above returns null and does not reach this search.
                        return TryParsingWithoutFrontEndFaces(args);
                    }
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Reads the element as a prism whose two smallest faces are four-edged ends; there is no
        /// arc branch, so it never measures a diameter.
        /// </summary>
        private InsertElementData TryParsingBySmallerFrontEndFaces(ElementPairAndCuttingElement args)
        {
            try
            {
                var solidInfos = _solidExtractor.Get(args.Ce.oElement, Transform.Identity, SolidUtilities.GetVisibleSolids);

                List<FaceInfo> faces = _faceCollector.Provide(solidInfos);
                if(!faces.IsNullOrEmptyIList())
                {
                    // Areas are grouped with DoubleEqualityComparer and sorted ascending, so the
                    // first group holds the smallest faces; e.g. a 0.5 by 0.3 by 2 box has two
                    // faces of 0.15, which become the ends, against groups of 0.6 and 1.0.
                    var groupFacesByArea = faces.GroupBy(
                        x => x.F.Area,
                        new DoubleEqualityComparer())
                        .OrderBy(x => x.Key);
                    // At least two area groups are needed, so a cube, with six equal faces, is
                    // rejected here.
                    if(groupFacesByArea.Count() > 1)
                    {
                        var endFaces = groupFacesByArea.FirstOrDefault().ToList();
                        if(endFaces.Count == 2)
                        {
                            // Both ends must have exactly four edges and parallel normals in
                            // either sense.
                            if(endFaces.All(f => f.EdgesAll.Count == 4) &&
                                VectorUtils.IsVectorsEqualAnySideByPointCompare(endFaces[0].N, endFaces[1].N))
                            {
                                var fCenter = endFaces[0].C;
                                var sCenter = endFaces[1].C;
                                var lcDir = VectorUtils.GetVector(fCenter, sCenter);
                                InsertElementData ifcData = new InsertElementData
                                {
                                    LocationPoints = new PointsPair(fCenter, sCenter),
                                    CreatedFrom = args.Ce.oElement,
                                    Shape = Shape.Round,
                                    Category = (BuiltInCategory)args.Ce.oElement.Category.Id.IntegerValue
                                };
                                // Same vector choice as in TryParsingRoundOrRect: an exactly
                                // parallel transform axis, else the first end face's Y and X
                                // vectors.
                                ifcData.WHVectors = CalculateWHVectors(ifcData);
                                if(ifcData.WHVectors == null)
                                {
                                    ifcData.WHVectors = new MepCurveWHVectors(((PlanarFace)endFaces[0].F).YVector, ((PlanarFace)endFaces[0].F).XVector);
                                }

                                if(ifcData.WHVectors != null)
                                {
                                    // Straight ends with right-angled edges are rectangular;
                                    // otherwise equal bounding-plane distances leave the shape
                                    // Round and unequal ones make it Rectangular.
                                    if(endFaces.All(endFace => endFace.EdgesAllAsCurves.All(edge => edge is Line)) &&
                                        endFaces[0].EdgesAllAsCurves.AreCurveDirectionWithAngle0or90())
                                    {
                                        CalculateDimensionsByBoundingPlanes(ifcData);
                                        if(!ifcData.Dimention0.IsDoublesEqual(0) && !ifcData.Dimention1.IsDoublesEqual(0))
                                        {
                                            ifcData.Shape = Shape.Rectangular;
                                            return ifcData;
                                        }
                                    }
                                    else
                                    {
                                        CalculateDimensionsByBoundingPlanes(ifcData);
                                        if(!ifcData.Dimention0.IsDoublesEqual(0) && !ifcData.Dimention1.IsDoublesEqual(0))
                                        {
                                            if(ifcData.Dimention0.IsDoublesEqual(ifcData.Dimention1))
                                            {
                                                return ifcData;
                                            }
                                            else
                                            {
                                                ifcData.Shape = Shape.Rectangular;
                                                return ifcData;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Accepts only elements whose collected faces include exactly two planar faces, each
        /// bounded only by arcs and with parallel normals; the result is round with the largest arc
        /// diameter.
        /// </summary>
        private InsertElementData TryParsingRoundByPlanarFrontEnd(ElementPairAndCuttingElement args)
        {
            try
            {
                var solidInfos = _solidExtractor.Get(args.Ce.oElement, Transform.Identity, SolidUtilities.GetVisibleSolids);

                List<FaceInfo> faces = _faceCollector.Provide(solidInfos);
                if(!faces.IsNullOrEmptyIList())
                {
                    var planarfaces = faces.FindAll(x => x.F is PlanarFace);
                    if(planarfaces.Count == 2)
                    {
                        if(planarfaces.All(f => f.EdgesAllAsCurves.All(e => e is Arc)) &&
                            VectorUtils.IsVectorsEqualAnySideByPointCompare(planarfaces[0].N, planarfaces[1].N))
                        {
                            var fCenter = planarfaces[0].C;
                            var sCenter = planarfaces[1].C;
                            var lcDir = VectorUtils.GetVector(fCenter, sCenter);
                            InsertElementData ifcData = new InsertElementData
                            {
                                LocationPoints = new PointsPair(fCenter, sCenter),
                                CreatedFrom = args.Ce.oElement,
                                Shape = Shape.Round,
                                Category = (BuiltInCategory)args.Ce.oElement.Category.Id.IntegerValue
                            };
                            // includeByAngle is false, so only an exactly parallel transform axis
                            // counts; otherwise the first planar face's Y and X vectors are used.
                            ifcData.WHVectors = CalculateWHVectors(ifcData, false);
                            if(ifcData.WHVectors == null)
                            {
                                ifcData.WHVectors = new MepCurveWHVectors(((PlanarFace)planarfaces[0].F).YVector, ((PlanarFace)planarfaces[0].F).XVector);
                            }

                            if(ifcData.WHVectors != null)
                            {
                                CalculateDiameter(ifcData, planarfaces);

                                // A zero diameter, which also covers a CalculateDiameter call that
                                // threw, makes the method return null.
                                if(!ifcData.Dimention0.IsDoublesEqual(0))
                                    return ifcData;
                            }
                        }
                    }
                }

            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Used when the faces do not split into sides and ends by edge count: the two end outlines
        /// are rebuilt from the edges that faces do not share.
        /// </summary>
        private InsertElementData TryParsingWithoutFrontEndFaces(
            ElementPairAndCuttingElement args)
        {
            try
            {
                var solidInfos = _solidExtractor.Get(args.Ce.oElement, Transform.Identity, SolidUtilities.GetVisibleSolids);

                List<FaceInfo> faces = _faceCollector.Provide(solidInfos);

                if(!faces.IsNullOrEmptyIList())
                {
                    // Runs before the loop below reads NotConnectedEdgesAsCurves from the same
                    // FaceInfo objects.
                    JoinedFacesInfo.CollectJoinedFaces(faces);
                    var allCurves = new List<Curve>();
                    foreach(var fInfo in faces)
                    {
                        allCurves.AddRange(fInfo.NotConnectedEdgesAsCurves);
                    }

                    if(!allCurves.IsNullOrEmptyIList())
                    {
                        var loops = new List<List<Curve>>();
                        // Exactly two closed loops are required, one per end; any other count
                        // gives null.
                        FindAllPossibleLoops(allCurves, ref loops);
                        if(!loops.IsNullOrEmptyIList() && loops.Count == 2)//вычленение корректных контуров
                        {
                            // Each end centre is the mean of all points of the curves in its loop.
                            var fCenter = loops[0].GetAllPoints().GetMeanPoint();
                            var sCenter = loops[1].GetAllPoints().GetMeanPoint();

                            var lcDir = VectorUtils.GetVector(fCenter, sCenter);

                            InsertElementData ifcData = new InsertElementData
                            {
                                LocationPoints = new PointsPair(fCenter, sCenter),
                                CreatedFrom = args.Ce.oElement,
                                Shape = Shape.Round,
                                Category = (BuiltInCategory)args.Ce.oElement.Category.Id.IntegerValue
                            };
                            // includeByAngle is true here, so when no transform axis is parallel
                            // to the element axis the nearest one is used; there is no planar-face
                            // fallback, and a null result ends with null.
                            ifcData.WHVectors = CalculateWHVectors(ifcData, true);
                            if(ifcData.WHVectors != null)
                            {
                                // Same classification as in TryParsingRoundOrRect, applied to the
                                // loops: all arcs give a round diameter, right-angled straight
                                // loops a rectangle, and anything else is decided by comparing its
                                // two bounding-plane distances.
                                if(loops.All(loop => loop.All(edge => edge is Arc)))
                                {
                                    CalculateDiameter(ifcData, loops);

                                    if(!ifcData.Dimention0.IsDoublesEqual(0))
                                        return ifcData;
                                }
                                else if(loops.All(loop => loop.All(edge => edge is Line)) &&
                                    loops[0].AreCurveDirectionWithAngle0or90())
                                {
                                    CalculateDimensionsByBoundingPlanes(ifcData);
                                    if(!ifcData.Dimention0.IsDoublesEqual(0) && !ifcData.Dimention1.IsDoublesEqual(0))
                                    {
                                        ifcData.Shape = Shape.Rectangular;
                                        return ifcData;
                                    }
                                }
                                else
                                {
                                    CalculateDimensionsByBoundingPlanes(ifcData);
                                    if(!ifcData.Dimention0.IsDoublesEqual(0) && !ifcData.Dimention1.IsDoublesEqual(0))
                                    {
                                        if(ifcData.Dimention0.IsDoublesEqual(ifcData.Dimention1))
                                        {
                                            return ifcData;
                                        }
                                        else
                                        {
                                            ifcData.Shape = Shape.Rectangular;
                                            return ifcData;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Writes the largest arc diameter found on the end faces into both dimensions and returns
        /// it; callers ignore the return value and check Dimention0 instead. The local named radius
        /// holds twice the radius throughout.
        /// </summary>
        private double CalculateDiameter(InsertElementData ifcData, List<FaceInfo> endFaces)
        {
            double radius = 0;
            try
            {
                // Starts from the first edge of the first face and keeps the maximum over all
                // edges; e.g. arcs of radius 0.1 and 0.12 give 0.24.
                radius = (endFaces[0].EdgesAllAsCurves[0] as Arc).Radius * 2;
                foreach(var endFace in endFaces)
                {
                    foreach(var edge in endFace.EdgesAllAsCurves)
                    {
                        // Every edge must be an Arc: any other curve makes the cast null and the
                        // access throw, and the catch leaves the dimensions unchanged.
                        if((edge as Arc).Radius * 2 > radius)
                        {
                            radius = (edge as Arc).Radius * 2;
                        }
                    }
                }

                // A zero diameter is not written, so the dimensions keep their previous values.
                if(!radius.IsDoublesEqual(0))
                {
                    ifcData.Dimention0 = radius;
                    ifcData.Dimention1 = radius;
                }
            }
            catch(Exception)
            {
                // ignored
            }

            return radius;
        }

        /// <summary>
        /// Same calculation as the face-based overload, over curve loops; the first curve of the
        /// first loop gives the starting value.
        /// </summary>
        private double CalculateDiameter(InsertElementData ifcData, List<List<Curve>> endLoops)
        {
            double radius = 0;
            try
            {
                radius = (endLoops[0][0] as Arc).Radius * 2;
                foreach(var endLoop in endLoops)
                {
                    foreach(var edge in endLoop)
                    {
                        if((edge as Arc).Radius * 2 > radius)
                        {
                            radius = (edge as Arc).Radius * 2;
                        }
                    }
                }

                if(!radius.IsDoublesEqual(0))
                {
                    ifcData.Dimention0 = radius;
                    ifcData.Dimention1 = radius;
                }
            }
            catch(Exception)
            {
                // ignored
            }

            return radius;
        }

        /// <summary>
        /// Reads a round element from straight edges alone: one edge sets the axis direction, and
        /// edges lying on the two planes across the axis give the end points and diameter. The
        /// result has no WHVectors or CreatedFrom; GetInsertElementData and Provide fill those.
        /// </summary>
        private InsertElementData GetShape_Round(Element element, List<Face> faces)
        {
            try
            {
                InsertElementData ifcData = new InsertElementData();
                PlaneData plRound = new PlaneData();
                List<PointsPair> pairs = new List<PointsPair>();
                foreach(var item in faces)
                {
                    foreach(EdgeArray edgeArr in item.EdgeLoops)
                    {
                        foreach(Edge e in edgeArr)
                        {
                            List<XYZ> p = e.Tessellate().ToList();
                            // Only edges whose tessellation has exactly two points, i.e. straight
                            // edges, are kept.
                            if(p.Count == 2)
                            {
                                pairs.Add(new PointsPair(p[0], p[1]));
                            }
                        }
                    }
                }

                // The distinct GetDistance values of the pairs, largest first; Distinct compares
                // the doubles exactly.
                var distances = pairs.Select(item => new { item, dist = item.GetDistance(IfcData_Axis.Vec_z) })
                    .OrderByDescending(b => b.dist)
                    .Select(b => b.dist)
                    .Distinct()
                    .ToList();
                // Exactly two distinct values are required; any other count gives null.
                if(distances.Count != 2)
                    return null;

                PointsPair dirPoints = null;
                // The first pair with the largest value sets the axis direction.
                dirPoints = pairs.Select(item => new { item, dist = item.GetDistance(IfcData_Axis.Vec_z) })
                    .Where(b => b.dist == distances[0])
                    .Select(b => b.item)
                    .ToList()[0];
                var vector = (dirPoints.Point1 - dirPoints.Point0).Normalize();

                // When the largest value is less than twice the second the direction is
                // re-checked, e.g. 3 and 2 (3 − 2 = 1 < 2); with 5 and 2 (5 − 2 = 3, not below 2)
                // it is kept.
                if(distances[0] - distances[1] < distances[1])
                {
                    // Pairs are split into those collinear with the current direction (tolerance
                    // 0.001) and the rest, and the larger group wins; if its first pair does not
                    // have the largest value, that pair becomes the new direction.
                    var groups = pairs.Select(item => new { item, vect = item.GetVector() })
                        .Select(b => new { b, isCollinear = VectorUtils.IsCollinearVectors(b.vect, vector, 0.001) })
                        .GroupBy(b => b.isCollinear, b => b.b.item)
                        .Select((g) => new { g, first = g.FirstOrDefault() });
                    var vd2 = groups.Select(b => new { b, firstDist = b.first.GetDistance(IfcData_Axis.Vec_z) })
                         .Select(b => new { b, c = b.b.g.Count() })
                         .OrderByDescending(b => b.c).Select(b => new { firstDist = b.b.firstDist, key = b.b.b.g.Key, c = b.c, first = b.b.b.first })
                        .FirstOrDefault();
                    if(vd2 != null)
                    {
                        if(vd2.firstDist != distances[0])
                        {
                            dirPoints = vd2.first;
                            vector = (dirPoints.Point1 - dirPoints.Point0).Normalize();
                        }
                    }
                }

                // Two planes cross the axis at the ends of the direction pair, with opposite
                // normals.
                var startPlaneRound = PlaneUtils.NewPlane(vector, dirPoints.Point0);
                var endPlaneRound = PlaneUtils.NewPlane(vector.Negate(), dirPoints.Point1);

                foreach(var item in pairs)
                {
                    var pStart = PointProjectionOnPlane(startPlaneRound, item.Point0);
                    var wStart = PointProjectionOnPlane(startPlaneRound, item.Point1);

                    var pEnd = PointProjectionOnPlane(endPlaneRound, item.Point0);
                    var wEnd = PointProjectionOnPlane(endPlaneRound, item.Point1);

                    // A pair lies on a plane when both its points are within 0.001 of their
                    // projection onto it; start-plane pairs go to slot 0, end-plane pairs to slot
                    // 1, and all other pairs are ignored.
                    if(item.Point0.DistanceTo(pStart) < 0.001 && item.Point1.DistanceTo(wStart) < 0.001)
                    {
                        plRound.AddItem(0, startPlaneRound, item.Point0);
                        plRound.AddItem(0, startPlaneRound, item.Point1);
                    }
                    else if(item.Point0.DistanceTo(pEnd) < 0.001 && item.Point1.DistanceTo(wEnd) < 0.001)
                    {
                        plRound.AddItem(1, endPlaneRound, item.Point0);
                        plRound.AddItem(1, endPlaneRound, item.Point1);
                    }
                }

                // Two middle points must come back, one per slot; a missing slot makes the
                // indexing throw and the catch return null.
                var locationPsRound = plRound.GetMidlePoints();

                var locStart = plRound.Items[0].Points[0];

                var finalpoints = plRound.Items[0].Points.OrderByDescending(p => locStart.DistanceTo(p)).Select(p => p).First();
                ifcData.LocationPoints = new PointsPair(locationPsRound[0], locationPsRound[1]);
                // Only Dimention0 is set: the largest distance from the first point of slot 0 to
                // any point of that slot.
                ifcData.Dimention0 = locStart.DistanceTo(finalpoints);
                ifcData.Shape = Shape.Round;
                ifcData.Category = (BuiltInCategory)element.Category.Id.IntegerValue;

                return ifcData;
            }
            catch(Exception)
            {
                // ignored
            }

            return null;
        }

        /// <summary>
        /// Reads a round element from raw Revit faces: the straight seams of the two cylindrical
        /// faces give the axis, and the curved edges of the planar faces, each cut down to its
        /// first and last tessellation point, give the end points and diameter. Like
        /// GetShape_Round, it sets no WHVectors or CreatedFrom.
        /// </summary>
        private InsertElementData GetShape_Round_Revit(Element element, List<Face> faces)
        {
            try
            {
                InsertElementData ifcData = new InsertElementData();
                PlaneData plRound = new PlaneData();
                PointsPair dirPoints = null;

                var cylindricalFaces =
                    faces.Select(item => new { item, cil = item as CylindricalFace })
                        .Where(b => b.cil != null)
                        .Select(b => b.item);

                // With any other cylindrical count dirPoints stays null, the vector calculation
                // below throws, and the catch returns null.
                if(cylindricalFaces.Count() == 2)
                {
                    List<PointsPair> cylindricalFaceEdges = new List<PointsPair>();
                    foreach(var item in cylindricalFaces)
                    {
                        foreach(EdgeArray edgeArr in item.EdgeLoops)
                        {
                            foreach(Edge e in edgeArr)
                            {
                                List<XYZ> p = e.Tessellate().ToList();
                                if(p.Count == 2)
                                {
                                    cylindricalFaceEdges.Add(new PointsPair(p[0], p[1]));
                                }
                            }
                        }
                    }

                    // Only the largest distinct value is used here, to pick the seam that sets the
                    // direction.
                    var distances = cylindricalFaceEdges.Select(item => new { item, dist = item.GetDistance(IfcData_Axis.Vec_z) })
                        .OrderByDescending(b => b.dist)
                        .Select(b => b.dist)
                        .Distinct()
                        .ToList();

                    dirPoints = cylindricalFaceEdges.Select(item => new { item, dist = item.GetDistance(IfcData_Axis.Vec_z) })
                        .Where(b => b.dist == distances[0])
                        .Select(b => b.item)
                        .ToList()[0];
                }

                var planarfaces = faces.Select(item => new { item, pf = item as PlanarFace }).Where(b => b.pf != null).Select(b => b.item);
                // With other than two planar faces, no location is found and null is returned.
                if(planarfaces.Count() == 2)
                {
                    List<PointsPair> planarfacesEdges = new List<PointsPair>();
                    foreach(var item in planarfaces)
                    {
                        foreach(EdgeArray edgeArr in item.EdgeLoops)
                        {
                            foreach(Edge e in edgeArr)
                            {
                                List<XYZ> p = e.Tessellate().ToList();
                                // More than two tessellation points marks a curved edge; the chord
                                // from its first to last point is what gets classified against the
                                // planes.
                                if(p.Count > 2)
                                {
                                    planarfacesEdges.Add(new PointsPair(p[0], p[p.Count - 1]));
                                }
                            }
                        }
                    }

                    XYZ vector = (dirPoints.Point1 - dirPoints.Point0).Normalize();

                    var startPlaneRound = PlaneUtils.NewPlane(vector, dirPoints.Point0);
                    var endPlaneRound = PlaneUtils.NewPlane(vector.Negate(), dirPoints.Point1);

                    foreach(var item in planarfacesEdges)
                    {
                        var pStart = PointProjectionOnPlane(startPlaneRound, item.Point0);
                        var wStart = PointProjectionOnPlane(startPlaneRound, item.Point1);

                        var pEnd = PointProjectionOnPlane(endPlaneRound, item.Point0);
                        var wEnd = PointProjectionOnPlane(endPlaneRound, item.Point1);

                        if(item.Point0.DistanceTo(pStart) < 0.001 && item.Point1.DistanceTo(wStart) < 0.001)
                        {
                            plRound.AddItem(0, startPlaneRound, item.Point0);
                            plRound.AddItem(0, startPlaneRound, item.Point1);
                        }
                        else if(item.Point0.DistanceTo(pEnd) < 0.001 && item.Point1.DistanceTo(wEnd) < 0.001)
                        {
                            plRound.AddItem(1, endPlaneRound, item.Point0);
                            plRound.AddItem(1, endPlaneRound, item.Point1);
                        }
                    }

                    var locationPsRound = plRound.GetMidlePoints();

                    // As in GetShape_Round, the diameter is the largest distance from the first
                    // start-plane point to the other start-plane points.
                    var locStart = plRound.Items[0].Points[0];

                    var finalpoints = plRound.Items[0].Points.OrderByDescending(p => locStart.DistanceTo(p)).Select(p => p).First();
                    ifcData.LocationPoints = new PointsPair(locationPsRound[0], locationPsRound[1]);
                    ifcData.Dimention0 = locStart.DistanceTo(finalpoints);
                    ifcData.Shape = Shape.Round;
                    ifcData.Category = (BuiltInCategory)element.Category.Id.IntegerValue;
                }

                // LocationPoints marks success; a fresh InsertElementData that never got them is
                // not returned.
                return ifcData.LocationPoints != null ? ifcData : null;
            }
            catch(Exception)
            {
                // ignored
            }

            return null;
        }

        /// <summary>
        /// Reads a rectangular element from its edges that cross the host. It first tries to align
        /// the element's own basis axes with such an edge; failing that, it takes the first
        /// crossing edge as a hint for the axis and places the end points on planes across it. The
        /// fallback result carries no WHVectors or dimensions, so Provide takes the vectors from
        /// the transform and then remeasures both dimensions between bounding planes.
        /// </summary>
        private InsertElementData GetShape_Rectangular(ElementPairAndCuttingElement args, List<Face> faces)
        {
            InsertElementData ifcData = null;
            try
            {
                // If no edge crosses the host, nothing is returned.
                var intersectingEdgeCurves = GetEdgeByIntersectingWihtHost(args, faces);
                if(!intersectingEdgeCurves.IsNullOrEmptyIList())
                {
                    Transform tr = null;
                    // Axes are converted into the main document before they are compared with the
                    // crossing edges' directions.
                    var trVectors = GetTransformVectorsInMainDocument(args, ref tr, true);
                    if(!trVectors.IsNullOrEmptyIList() &&
                        trVectors.Any(v => intersectingEdgeCurves.Any(c => c.Direction().AreEqualInAnyDirection(v))))
                    {
                        // Tried only when at least one converted axis is parallel to a crossing
                        // edge; a null result continues to the fallback.
                        ifcData = GetShapeRectangularByElementsBasisVectors(args, trVectors, faces, intersectingEdgeCurves);
                        if(ifcData != null)
                            return ifcData;
                    }

                    if(ifcData == null)
                    {
                        // Only the first crossing edge is used as the direction hint.
                        Curve curve = intersectingEdgeCurves.FirstOrDefault();

                        var cuttingElement = args.Ce.oElement;

                        #region Variables
                        PlaneData plRect = new PlaneData();
                        ifcData = new InsertElementData();
                        // Straight edges of the raw faces, with their distinct GetDistance values
                        // largest first.
                        var edgePointPairs = CollectEdgesPointPairs(faces);
                        var distances = edgePointPairs.Select(item => new { item, dist = item.GetDistance(IfcData_Axis.Vec_z) })
                            .OrderByDescending(b => b.dist)
                            .Select(b => b.dist)
                            .Distinct()
                            .ToList();
                        var curvePoints = new PointsPair(curve.GetEndPoint(0), curve.GetEndPoint(1));
                        var vector = (curvePoints.Point1 - curvePoints.Point0).Normalize();
                        #endregion
                        // With two or three distinct values the smallest-faces prism parser gets
                        // the first chance, and its result is returned whenever it succeeds.
                        if(distances.Count == 3 || distances.Count == 2)
                        {
                            var tryData = TryParsingBySmallerFrontEndFaces(args);
                            if(tryData != null)
                                return tryData;

                            // The first straight edge collinear with the hint (tolerance 0.001)
                            // becomes the axis; when there is none, indexing t throws and the
                            // catch returns null.
                            var t = edgePointPairs.Select(item => new { item, vect = item.GetVector() })
                                .Where(b => VectorUtils.IsCollinearVectors(vector, b.vect, 0.001))
                                .Select(b => new { dist = b.item.GetDistance(IfcData_Axis.Vec_z), pair = b.item })
                                .ToList();
                            curvePoints = t[0].pair;
                            vector = (curvePoints.Point1 - curvePoints.Point0).Normalize();

                            var dist = t[0].dist;

                            // The axis edge's value is removed at the first match within 0.001,
                            // and the loop breaks right away so the list is not enumerated after
                            // the change; e.g. values 2.0, 0.5 and 0.3 with an axis edge of 2.0
                            // leave 0.5 as the value whose edges are classified below.
                            foreach(var d in distances)
                            {
                                if(Math.Abs(d - dist) < 0.001)
                                {
                                    distances.Remove(d);
                                    break;
                                }
                            }

                            // End planes sit at the axis edge's ends with opposite normals; edges
                            // are sorted into slots 0 and 1 as in GetShape_Round.
                            var startPlaneRect = PlaneUtils.NewPlane(vector, curvePoints.Point0);
                            var endPlaneRect = PlaneUtils.NewPlane(vector.Negate(), curvePoints.Point1);


                            foreach(var item in edgePointPairs
                                .Select(item => new { item, dist = item.GetDistance(IfcData_Axis.Vec_z) })
                                .Where(b => b.dist == distances[0])
                                .Select(b => b.item)
                                .ToList())
                            {
                                var pStart = PointProjectionOnPlane(startPlaneRect, item.Point0);
                                var wStart = PointProjectionOnPlane(startPlaneRect, item.Point1);

                                var pEnd = PointProjectionOnPlane(endPlaneRect, item.Point0);
                                var wEnd = PointProjectionOnPlane(endPlaneRect, item.Point1);

                                if(item.Point0.DistanceTo(pStart) < 0.001 && item.Point1.DistanceTo(wStart) < 0.001)
                                {
                                    plRect.AddItem(0, startPlaneRect, item.Point0);
                                    plRect.AddItem(0, startPlaneRect, item.Point1);
                                }
                                else if(item.Point0.DistanceTo(pEnd) < 0.001 && item.Point1.DistanceTo(wEnd) < 0.001)
                                {
                                    plRect.AddItem(1, endPlaneRect, item.Point0);
                                    plRect.AddItem(1, endPlaneRect, item.Point1);
                                }
                            }

                            // The two slot middle points become the location; dimensions are left
                            // for Provide to measure.
                            var locationPsRect = plRect.GetMidlePoints();

                            ifcData.LocationPoints = new PointsPair(locationPsRect[0], locationPsRect[1]);
                            ifcData.Shape = Shape.Rectangular;
                            ifcData.Category = (BuiltInCategory)cuttingElement.Category.Id.IntegerValue;

                            return ifcData;
                        }
                        else if(distances.Count == 1 && faces.Count == 6)
                        {
                            // With a single distinct value the element is only accepted when all
                            // six faces have equal area under the tolerance compare, as for a
                            // cube.
                            var area = faces[0].Area;
                            if(faces.All(f => f.Area.IsDoublesEqual(area)))
                            {
                                // As above, the first straight edge collinear with the hint sets
                                // the end planes; since every edge shares the one value, all
                                // straight edges are classified.
                                curvePoints = edgePointPairs
                                .Select(item => new { item, vect = item.GetVector() })
                                .Where(b => VectorUtils.IsCollinearVectors(vector, b.vect, 0.001))
                                .Select(b => new { dist = b.item.GetDistance(IfcData_Axis.Vec_z), item = b.item })
                                .ToList()[0].item;
                                var startPlaneRect = PlaneUtils.NewPlane(vector, curvePoints.Point0);
                                var endPlaneRect = PlaneUtils.NewPlane(vector.Negate(), curvePoints.Point1);

                                foreach(var item in edgePointPairs
                                .Select(item => new { item, dist = item.GetDistance(IfcData_Axis.Vec_z) })
                                .Where(b => b.dist == distances[0])
                                .Select(b => b.item)
                                .ToList())
                                {
                                    var pStart = PointProjectionOnPlane(startPlaneRect, item.Point0);
                                    var wStart = PointProjectionOnPlane(startPlaneRect, item.Point1);

                                    var pEnd = PointProjectionOnPlane(endPlaneRect, item.Point0);
                                    var wEnd = PointProjectionOnPlane(endPlaneRect, item.Point1);

                                    if(item.Point0.DistanceTo(pStart) < 0.001 && item.Point1.DistanceTo(wStart) < 0.001)
                                    {
                                        plRect.AddItem(0, startPlaneRect, item.Point0);
                                        plRect.AddItem(0, startPlaneRect, item.Point1);
                                    }
                                    else if(item.Point0.DistanceTo(pEnd) < 0.001 && item.Point1.DistanceTo(wEnd) < 0.001)
                                    {
                                        plRect.AddItem(1, endPlaneRect, item.Point0);
                                        plRect.AddItem(1, endPlaneRect, item.Point1);
                                    }
                                }

                                var locationPsRect = plRect.GetMidlePoints();

                                ifcData.LocationPoints = new PointsPair(locationPsRect[0], locationPsRect[1]);
                                ifcData.Shape = Shape.Rectangular;
                                ifcData.Category = (BuiltInCategory)cuttingElement.Category.Id.IntegerValue;

                                return ifcData;
                            }
                        }
                    }

                }

            }
            catch(Exception)
            {
                // ignored
            }

            return null;
        }

        /// <summary>
        /// Builds a rectangular result from the element's own basis axes: the axis parallel to a
        /// host-crossing edge becomes the element axis, the other two become width and height, and
        /// the extents of the face points along each give the dimensions and end points.
        /// </summary>
        private InsertElementData GetShapeRectangularByElementsBasisVectors(
            ElementPairAndCuttingElement args,
            List<XYZ> trVectors,
            List<Face> faces,
            List<Curve> intersectingEdgeCurves)
        {
            InsertElementData ifcData = null;
            try
            {
                // The first converted axis parallel to any crossing edge is the main direction;
                // its index n (0 = X, 1 = Y, 2 = Z) then selects the matching unconverted axis.
                var mainDir = trVectors.Find(v =>
                    intersectingEdgeCurves.Any(c => c.Direction().AreEqualInAnyDirection(v)));
                if(mainDir != null)
                {
                    var n = trVectors.FindIndex(v => v.AreEqualInAnyDirection(mainDir));
                    if(n > -1)
                    {
                        Transform tr = null;

                        // Called again without conversion so that lcDir is one of tr's own axes,
                        // which is what GenerateByPriority compares against.
                        var tVectors = GetTransformVectorsInMainDocument(args, ref tr, false);
                        XYZ lcDir = tVectors[n];

                        // As lcDir is itself a basis axis of tr, the priority check normally
                        // matches exactly; the planar face whose normal is parallel to lcDir
                        // serves as the fallback.
                        var finalWHVectors = GenerateByPriority(tr, lcDir, true);
                        if(finalWHVectors == null)
                        {
                            var planarFace = faces
                                .Find(f => f is PlanarFace && f.GetNormal().AreEqualInAnyDirection(lcDir));
                            if(planarFace != null)
                            {
                                finalWHVectors = new MepCurveWHVectors(
                                    ((PlanarFace)planarFace).YVector,
                                    ((PlanarFace)planarFace).XVector);
                            }
                        }

                        if(finalWHVectors != null)
                        {
                            // All distinct edge end points of the faces; an empty set gives null.
                            var fPointsAll = faces.GetPointsOfFaceEadges().GetDistinctPoints()?.ToList();
                            if(!fPointsAll.IsNullOrEmptyIList())
                            {
                                var p0 = fPointsAll[0];

                                // The two most distant points among those on a line through p0
                                // along the width vector give the width; the same along the height
                                // vector gives the height.
                                Curve curveWidth = p0.NewLine(finalWHVectors.WidthVector, false);
                                var pointsWidth = fPointsAll.GetOnCurve(curveWidth).GetMostDistantTwoPoints();
                                var wLength = pointsWidth[0].DistanceTo(pointsWidth[1]);

                                Curve curveHeight = p0.NewLine(finalWHVectors.HeigthVector, false);
                                var pointsHeight = fPointsAll.GetOnCurve(curveHeight).GetMostDistantTwoPoints();
                                var hLength = pointsHeight[0].DistanceTo(pointsHeight[1]);


                                // Lines along the height through the width extremes, and along the
                                // width through the height extremes, meet in four corner points
                                // whose middle point centres the axis line.
                                Curve curveHeight0 = pointsWidth[0].NewLine(finalWHVectors.HeigthVector, false);
                                Curve curveHeight1 = pointsWidth[1].NewLine(finalWHVectors.HeigthVector, false);

                                Curve curveWidth0 = pointsHeight[0].NewLine(finalWHVectors.WidthVector, false);
                                Curve curveWidth1 = pointsHeight[1].NewLine(finalWHVectors.WidthVector, false);

                                var points = new List<XYZ>()
                                {
                                    curveHeight0.GetIntersectionPoint(curveWidth0),
                                    curveHeight0.GetIntersectionPoint(curveWidth1),
                                    curveHeight1.GetIntersectionPoint(curveWidth0),
                                    curveHeight1.GetIntersectionPoint(curveWidth1)
                                };
                                Curve curveNew = points.GetMiddlePoint().NewLine(lcDir, false);

                                // The two most distant face points on the axis line, ordered along
                                // lcDir, become the location points.
                                var finalPoints = 
                                    fPointsAll
                                        .GetOnCurve(curveNew).GetMostDistantTwoPoints()
                                        .OrderPoints(lcDir);

                                curveNew = finalPoints[0].NewLine(finalPoints[1], true);

                                ifcData = new InsertElementData();
                                ifcData.LocationPoints = new PointsPair(finalPoints[0], finalPoints[1]);
                                ifcData.CreatedFrom = args.Ce.oElement;
                                ifcData.Shape = Shape.Rectangular;
                                ifcData.Category = (BuiltInCategory)args.Ce.oElement.Category.Id.IntegerValue;
                                // WHVectors and both dimensions are set here, so Provide returns
                                // this data without remeasuring; Dimention0 is the width extent
                                // and Dimention1 the height extent.
                                ifcData.WHVectors = finalWHVectors;
                                ifcData.Dimention0 = wLength;
                                ifcData.Dimention1 = hLength;
                            }
                        }
                    }
                }
            }
            catch(Exception)
            {
                // ignored
            }

            return ifcData;
        }

        /// <summary>
        /// Returns each straight edge of the faces, tessellated into exactly two points, as a point
        /// pair; curved edges are skipped.
        /// </summary>
        private List<PointsPair> CollectEdgesPointPairs(List<Face> faces)
        {
            List<PointsPair> pairs = new List<PointsPair>();
            foreach(var item in faces)
            {
                foreach(EdgeArray edgeArr in item.EdgeLoops)
                {
                    foreach(Edge e in edgeArr)
                    {
                        List<XYZ> p = e.Tessellate().ToList();
                        if(p.Count == 2)
                        {
                            pairs.Add(new PointsPair(p[0], p[1]));
                        }
                    }
                }
            }

            return pairs;
        }

        /// <summary>
        /// Returns the cutting element's edges that, once mapped into the host's coordinates, give
        /// both an Intersection and an IntersectionOposite against the host datum.
        /// </summary>
        private List<Curve> GetEdgeByIntersectingWihtHost(ElementPairAndCuttingElement args, List<Face> faces)
        {
            List<Curve> result = new List<Curve>();
            try
            {
                // Without host datum info the list stays empty.
                IHostDatumInfo hInfo = _hostDatumInfoProvider.Provide(args.Pair);

                if(hInfo != null)
                {
                    foreach(var face in faces)
                    {
                        foreach(EdgeArray edgeArr in face.EdgeLoops)
                        {
                            foreach(Edge edge in edgeArr)
                            {
                                // The edge is transformed for the test only; the curve added to
                                // the result is the untransformed edge.
                                var iResult = IntersectionResultProvider
                                            .FindIntersections(
                                                _transformPairLcFunc(args.Pair, edge.AsCurve()),
                                                hInfo as HostObjectDatumInfo,
                                                true);

                                if(iResult != null && iResult.Intersection != null && iResult.IntersectionOposite != null)
                                {
                                    result.Add(edge.AsCurve());
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }

            // An exception part way through returns the edges collected up to that point.
            return result;
        }
    }
}
