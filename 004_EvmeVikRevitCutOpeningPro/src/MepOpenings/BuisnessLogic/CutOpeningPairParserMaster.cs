/*
 * Assembles, in its constructor, the whole set of providers used to turn element pairs into
 * opening data: pair info filling and recalculation, dimensions and shapes, location curves and
 * coordinate transforms, host datum, intersection and insertion data, opening creation and
 * unjoining. Each provider is exposed through a settable property, so a caller can swap in another
 * implementation after construction. The class's own methods prepare pairs in place.
 * CollectElementsForElementPairs resolves document elements, fills in unknown cutting element
 * types, copies pair dimensions down to cutting elements and, in revision mode, stores transformed
 * location lines. IsCuttingElementMissing decides whether a cutting element still has a backing
 * element. Exceptions in these methods are swallowed, so a failure leaves pairs partly updated
 * instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.CombinedElementsGeometryInfoProviders;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.FittingsInfoProviders;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers.DimensionsInfoProviders;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers.FittingsInfoProviders;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Providers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Unjoin;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic
{
    /// <summary>
    /// The constructor is internal, so instances are created only inside this assembly, while the
    /// public properties let outside code read or replace any provider.
    /// </summary>
    public class CutOpeningPairParserMaster
    {
        /// <summary>
        /// The same CoBimCoreManager is handed to every provider. The methods reach the document
        /// through its DocH and the pair curve transform through its BimParser.
        /// </summary>
        private CoBimCoreManager _docH;

        /// <summary>
        /// Besides being given to the recalculation provider, it is used through the PairInfoFiller
        /// property to define a cutting element's type whenever that type is still None.
        /// </summary>
        private IPairInfoFillerProvider _pairInfoFiller;
        /// <summary>
        /// This instance is given to both unjoiners in the constructor, so assigning the property
        /// later does not change what those unjoiners already received.
        /// </summary>
        private IRecalculatedPairProvider _elementPairRecalculationProvider;

        private DimensionAndShapeForRevisionProvider _dimAndShapeForRevisionProvider;
        /// <summary>
        /// Two shape providers share one interface: a cached one keyed by cutting element, and an
        /// uncached one based on the opening.
        /// </summary>
        private IShapeByCuttingElementProvider _shapeByCuttingElementCachedProvider;
        private IShapeByCuttingElementProvider _shapeByOpeningProvider;
        /// <summary>
        /// The cached dimensions provider is held through the interface, while the uncached one is
        /// typed to the concrete class.
        /// </summary>
        private IDimensionsInfoProvider _dimensionsInfoCachedProvider;
        private DimensionsInfoProvider _dimensionsInfoProvider;
        /// <summary>
        /// A general dimensions-and-shape provider built by a factory, plus a separate provider for
        /// arc walls computed by planes.
        /// </summary>
        private IValueProvider<OpeningCreationData, DimensionsAndShape> _dimAndShapeProvider;
        private IValueProvider<OpeningCreationData, DimensionsAndShape> _dimAndShapeInArcWallByPlanesProvider;
        /// <summary>
        /// Both are cached implementations. LocationCurveProvider is the one read when collecting
        /// current location lines in revision mode.
        /// </summary>
        private IWHProvider _whVectorsProvider;
        private ILocationCurveProvider _locationCurveProvider;

        /// <summary>
        /// These transform a point, a curve and a vector into the pair's host coordinates. By
        /// default they are bound to static methods of ElementPairUtils in the constructor.
        /// </summary>
        private Func<ElementPair, XYZ, XYZ> _transformPairPointFunc;
        private Func<ElementPair, Curve, Curve> _transformPairLcFunc;
        private Func<ElementPair, XYZ, XYZ> _transformPairVecFunc;

        private IIfcInsertElementDataProvider _ifcInsertElementDataCachedProvider;

        private FittingGeometryInformationProvider _fittingGeometryInformationProvider;
        private CombinedCuttingElementsGeometryInfoProvider _combinedCuttingGeometryProvider;

        /// <summary>
        /// An uncached and a cached host datum chain. Each one feeds two of the four insertion data
        /// providers below.
        /// </summary>
        private IHostDatumProvider _hostDatumInfoProvider;
        private IHostDatumProvider _hostDatumInfoProviderCached;
        private InitialHostDatumInfoForFittingsProvider _initialHostDatumInfoForFittingsProvider;

        /// <summary>
        /// A full intersection provider and one that intersects only by planes. Each feeds two of
        /// the insertion data providers.
        /// </summary>
        private IIntersectionResultProvider _intersectionOnlyByPlanesResultProvider;
        private IIntersectionResultProvider _intersectionResultProvider;
        /// <summary>
        /// The four insertion data providers cover every combination of intersection provider (full
        /// or planes only) with host datum provider (uncached or cached).
        /// </summary>
        private IInsertionDataProvider _insertionDataProvider;
        private IInsertionDataProvider _insertionDataCachedProvider;
        private IInsertionDataProvider _insertionDataByPlanesProvider;
        private IInsertionDataProvider _insertionDataByPlanesCachedProvider;
        private IJoinedOpeningUpdatedInsertionDataProvider _joinedOpeningUpdatedInsertionDataProvider;
        private IOpeningCreationProvider _openingCreator;
        /// <summary>
        /// Two unjoiners that share the same inserter and recalculation provider and differ only in
        /// their two boolean constructor arguments.
        /// </summary>
        private IFactory<List<ElementPair>, List<ElementPair>> _openingUnjoiner;
        private IFactory<List<ElementPair>, List<ElementPair>> _openingUnjoinerTmp;

        /// <summary>
        /// Each property simply reads and writes its backing field. Methods that go through a
        /// property (PairInfoFiller, LocationCurveProvider) therefore pick up a replacement
        /// assigned by a caller.
        /// </summary>
        public IPairInfoFillerProvider PairInfoFiller { get => _pairInfoFiller; set => _pairInfoFiller = value; }
        public IRecalculatedPairProvider ElementPairRecalculationProvider { get => _elementPairRecalculationProvider; set => _elementPairRecalculationProvider = value; }
        public DimensionAndShapeForRevisionProvider DimAndShapeForRevisionProvider { get => _dimAndShapeForRevisionProvider; set => _dimAndShapeForRevisionProvider = value; }
        public IShapeByCuttingElementProvider ShapeByCuttingElementCachedProvider { get => _shapeByCuttingElementCachedProvider; set => _shapeByCuttingElementCachedProvider = value; }
        public IShapeByCuttingElementProvider ShapeByOpeningProvider { get => _shapeByOpeningProvider; set => _shapeByOpeningProvider = value; }
        public IDimensionsInfoProvider DimensionsInfoCachedProvider { get => _dimensionsInfoCachedProvider; set => _dimensionsInfoCachedProvider = value; }
        public DimensionsInfoProvider DimensionsInfoProvider { get => _dimensionsInfoProvider; set => _dimensionsInfoProvider = value; }
        public IValueProvider<OpeningCreationData, DimensionsAndShape> DimAndShapeProvider { get => _dimAndShapeProvider; set => _dimAndShapeProvider = value; }
        public IValueProvider<OpeningCreationData, DimensionsAndShape> DimAndShapeInArcWallByPlanesProvider { get => _dimAndShapeInArcWallByPlanesProvider; set => _dimAndShapeInArcWallByPlanesProvider = value; }
        public IWHProvider WhVectorsProvider { get => _whVectorsProvider; set => _whVectorsProvider = value; }
        public ILocationCurveProvider LocationCurveProvider { get => _locationCurveProvider; set => _locationCurveProvider = value; }
        public Func<ElementPair, XYZ, XYZ> TransformPairPointFunc { get => _transformPairPointFunc; set => _transformPairPointFunc = value; }
        public Func<ElementPair, Curve, Curve> TransformPairLcFunc { get => _transformPairLcFunc; set => _transformPairLcFunc = value; }
        public Func<ElementPair, XYZ, XYZ> TransformPairVecFunc { get => _transformPairVecFunc; set => _transformPairVecFunc = value; }
        public IIfcInsertElementDataProvider IfcInsertElementDataCachedProvider { get => _ifcInsertElementDataCachedProvider; set => _ifcInsertElementDataCachedProvider = value; }
        public FittingGeometryInformationProvider FittingGeometryInformationProvider { get => _fittingGeometryInformationProvider; set => _fittingGeometryInformationProvider = value; }
        public CombinedCuttingElementsGeometryInfoProvider CombinedCuttingGeometryProvider { get => _combinedCuttingGeometryProvider; set => _combinedCuttingGeometryProvider = value; }
        public IHostDatumProvider HostDatumInfoProvider { get => _hostDatumInfoProvider; set => _hostDatumInfoProvider = value; }
        public IHostDatumProvider HostDatumInfoProviderCached { get => _hostDatumInfoProviderCached; set => _hostDatumInfoProviderCached = value; }
        public InitialHostDatumInfoForFittingsProvider InitialHostDatumInfoForFittingsProvider { get => _initialHostDatumInfoForFittingsProvider; set => _initialHostDatumInfoForFittingsProvider = value; }
        public IIntersectionResultProvider IntersectionOnlyByPlanesResultProvider { get => _intersectionOnlyByPlanesResultProvider; set => _intersectionOnlyByPlanesResultProvider = value; }
        public IIntersectionResultProvider IntersectionResultProvider { get => _intersectionResultProvider; set => _intersectionResultProvider = value; }
        public IInsertionDataProvider InsertionDataProvider { get => _insertionDataProvider; set => _insertionDataProvider = value; }
        public IInsertionDataProvider InsertionDataCachedProvider { get => _insertionDataCachedProvider; set => _insertionDataCachedProvider = value; }
        public IInsertionDataProvider InsertionDataByPlanesProvider { get => _insertionDataByPlanesProvider; set => _insertionDataByPlanesProvider = value; }
        public IInsertionDataProvider InsertionDataByPlanesCachedProvider { get => _insertionDataByPlanesCachedProvider; set => _insertionDataByPlanesCachedProvider = value; }
        public IJoinedOpeningUpdatedInsertionDataProvider JoinedOpeningUpdatedInsertionDataProvider { get => _joinedOpeningUpdatedInsertionDataProvider; set => _joinedOpeningUpdatedInsertionDataProvider = value; }
        public IOpeningCreationProvider OpeningCreator { get => _openingCreator; set => _openingCreator = value; }
        public IFactory<List<ElementPair>, List<ElementPair>> OpeningUnjoiner { get => _openingUnjoiner; set => _openingUnjoiner = value; }
        public IFactory<List<ElementPair>, List<ElementPair>> OpeningUnjoinerTmp { get => _openingUnjoinerTmp; set => _openingUnjoinerTmp = value; }

        /// <summary>
        /// Construction order matters, because several providers receive earlier ones as arguments.
        /// The pair info filler must exist before the recalculation provider; both intersection
        /// providers and both host datum chains before the insertion data providers; and the
        /// recalculation provider before the unjoiners. Reordering these steps would pass null.
        /// </summary>
        internal CutOpeningPairParserMaster(CoBimCoreManager coCore)
        {
            _docH = coCore;

            _pairInfoFiller = new PairInfoFillerProvider(coCore);
            _elementPairRecalculationProvider = new RecalculatedPairProvider(coCore, _pairInfoFiller);

            _dimAndShapeForRevisionProvider = new DimensionAndShapeForRevisionProvider(coCore);
            _shapeByCuttingElementCachedProvider = new ElementShapeByCuttingElementCachedProvider();
            _shapeByOpeningProvider = new ElementShapeByOpeningProvider();

            _dimensionsInfoProvider = new DimensionsInfoProvider(coCore);
            _dimensionsInfoCachedProvider = new DimensionsInfoCachedProvider(coCore);

            // The dimensions-and-shape provider and both host datum chains come from factories, so
            // the concrete chain behind each interface is decided in those factories.
            _dimAndShapeProvider = new DimAndShapeProviderFactory().Construct(coCore);
            _dimAndShapeInArcWallByPlanesProvider = new DimAndShapeInArcWallByPlanesProvider(coCore);

            _whVectorsProvider = new WHCachedProvider(coCore);
            _locationCurveProvider = new LocationCurveCachedProvider(coCore);

            _transformPairPointFunc = ElementPairUtils.GetPointTransformedHostCoordinates;
            _transformPairVecFunc = ElementPairUtils.GetTransformeHostCoordinates;
            _transformPairLcFunc = ElementPairUtils.GetTransformeLcToHostCoordinates;

            _hostDatumInfoProvider = new HostDatumChainFactory().Construct(coCore);
            _hostDatumInfoProviderCached = new HostDatumCachedChainFactory().Construct(coCore);
            _initialHostDatumInfoForFittingsProvider = new InitialHostDatumInfoForFittingsProvider(coCore);

            // _docH was set from coCore at the start of the constructor, so these providers
            // receive the same core manager as all the others.
            _ifcInsertElementDataCachedProvider = new IfcInsertElementDataCachedProvider(_docH);

            _fittingGeometryInformationProvider = new FittingGeometryInformationProvider(_docH);

            _combinedCuttingGeometryProvider = new CombinedCuttingElementsGeometryInfoProvider(_docH);

            _intersectionResultProvider = new IntersectionResultProvider(coCore);
            _intersectionOnlyByPlanesResultProvider = new IntersectionResultOnlyByPlanesProvider(coCore);

            // Each insertion data provider is built by a fresh factory from coCore, together with
            // an args object naming its intersection provider and its host datum provider.
            _insertionDataProvider = new OpeningInsertionDataProviderFactory(coCore).Construct
                (new OpeningInsertionDataProviderFactoryArgs(_intersectionResultProvider, _hostDatumInfoProvider));
            _insertionDataCachedProvider = new OpeningInsertionDataProviderFactory(coCore).Construct
                (new OpeningInsertionDataProviderFactoryArgs(_intersectionResultProvider, _hostDatumInfoProviderCached));

            // The by-planes variants pass the planes-only intersection provider in place of the
            // full one and keep the same pairing of uncached and cached host datum.
            _insertionDataByPlanesProvider = new OpeningInsertionDataProviderFactory(coCore).Construct
                (new OpeningInsertionDataProviderFactoryArgs(_intersectionOnlyByPlanesResultProvider, _hostDatumInfoProvider));
            _insertionDataByPlanesCachedProvider = new OpeningInsertionDataProviderFactory(coCore).Construct
                (new OpeningInsertionDataProviderFactoryArgs(_intersectionOnlyByPlanesResultProvider, _hostDatumInfoProviderCached));

            _joinedOpeningUpdatedInsertionDataProvider = new JoinedOpeningUpdatedInsertionDataProvider(coCore);

            _openingCreator = new OpeningCreatorProviderFactory().Construct(coCore);

            //отделение проем-проем
            IValueProvider<ElementPair, OpeningCreationResult> ec = new OpeningInserterFactory().Construct(coCore);
            // Both unjoiners receive the same inserter instance ec, so any state that inserter
            // keeps is shared between them.
            _openingUnjoiner = new OpeningsUnjoiner(coCore, 
                _elementPairRecalculationProvider, 
                ec, 
                true, 
                true);

            // Wired the same way as _openingUnjoiner, but with both flags false. What those flags
            // switch is decided inside OpeningsUnjoiner.
            _openingUnjoinerTmp = new OpeningsUnjoiner(coCore, 
                _elementPairRecalculationProvider, 
                ec, 
                false, 
                false);
        }

        /// <summary>
        /// Returns true when the cutting element has no backing element. As a side effect it writes
        /// a newly defined type back into ce, so the argument is changed by the call.
        /// </summary>
        internal bool IsCuttingElementMissing(CuttingElement ce)
        {
            // Starts as true so that any exception below, including one from a null ce, reports
            // the element as missing.
            bool missing = true;
            try
            {
                // The defined type is stored on ce, so later calls for the same element skip this
                // step.
                if (ce.Type == CuttingElementType.None)
                    ce.Type = PairInfoFiller.DefineCuttingElementType(ce);

                // A combined element counts as missing only when every part lacks an element: with
                // parts [null, element] the result is false, and with no parts All returns true.
                // If ce is not a CombinedCuttingElement, the cast gives null and the resulting
                // exception leaves missing true.
                if (ce.Type == CuttingElementType.CombinedMepCurveAndFitting)
                    missing = (ce as CombinedCuttingElement).CuttingElements
                        .All(x => x.oElement == null);
                else
                    missing = ce.oElement == null;
            }
            catch (Exception) { }

            return missing;
        }

        /// <summary>
        /// Prepares the list in place and returns nothing. It first resolves document elements,
        /// then fills missing types and dimensions, and with revision true also sets revision flags
        /// and location lines. An exception at any step silently stops the remaining work, so pairs
        /// handled before it keep their updates.
        /// </summary>
        public void CollectElementsForElementPairs(List<ElementPair> elementPairs, bool revision = false)
        {
            try
            {
                // Elements are resolved before any check, so the checks below see whatever this
                // call filled in.
                _docH.DocH.CollectElementsForOpeningElementPairs1(elementPairs);
                // A null or empty list skips all further work.
                if (!CollectionUtils.IsNullOrEmptyIList(elementPairs))
                {
                    // A pair with a null CuttingElement also satisfies the second test, because ?.
                    // yields null. Such a pair can trigger the loop but is skipped inside it.
                    if (elementPairs.Any(x => x.CuttingElement?.Type == CuttingElementType.None) ||
                        elementPairs.Any(x => x.CuttingElement?.Dimensions == null))
                    {
                        // Once the loop is triggered, every pair is visited, not only those that
                        // failed the test. Pairs whose type and dimensions are already set are
                        // left unchanged by the checks inside.
                        foreach (var pair in elementPairs)
                        {
                            if (pair.CuttingElement != null)
                            {
                                if (pair.CuttingElement.Type == CuttingElementType.None)
                                    pair.CuttingElement.Type = PairInfoFiller.DefineCuttingElementType(pair.CuttingElement);

                                // This runs even when the type was already known, because the loop
                                // may have been triggered by missing dimensions alone.
                                CopyPairDimensionsToCuttingElement(pair);
                            }
                        }
                    }

                    // Location lines are collected only in revision mode, so the flag passed on
                    // here is always true.
                    if (revision)
                        CollectCurrentLocationLinesForCuttingElements(elementPairs, revision);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets Revision on each pair and on its cutting element, then stores the cutting element's
        /// location curve moved into host coordinates. A swallowed exception part-way through
        /// leaves later pairs without the flag or the line.
        /// </summary>
        private void CollectCurrentLocationLinesForCuttingElements(List<ElementPair> elementPairs, bool revision)
        {
            try
            {
                if (!CollectionUtils.IsNullOrEmptyIList(elementPairs))
                {
                    foreach (var elementPair in elementPairs)
                    {
                        elementPair.Revision = revision;
                        if (elementPair.CuttingElement != null)
                        {
                            elementPair.CuttingElement.Revision = revision;
                            // The curve is read through the LocationCurveProvider property, so a
                            // replaced provider is used. A null result leaves CurrentLocationLine
                            // null and skips the transform.
                            elementPair.CuttingElement.CurrentLocationLine = LocationCurveProvider
                                .Provide(new ElementPairAndCuttingElement(elementPair, elementPair.CuttingElement));
                            if (elementPair.CuttingElement.CurrentLocationLine != null)
                            {
                                // The transform comes from _docH.BimParser's TransformPairLcFunc,
                                // not from this object's own field. The transformed curve
                                // overwrites the untransformed one.
                                elementPair.CuttingElement.CurrentLocationLine =
                                    _docH.BimParser.TransformPairLcFunc(elementPair, elementPair.CuttingElement.CurrentLocationLine);
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Перезаписывает размеры пары в габариты эо для корректной отработки в алгоритме
        /// выбора способа обработки конкретной пары связи ЭО-МЭО
        /// </summary>
        private void CopyPairDimensionsToCuttingElement(ElementPair pair)
        {
            // Joined pairs are handled depth-first: each sub pair, and its own sub pairs, is
            // processed before the parent's own check, so every level can receive its pair's
            // dimensions.
            if (pair.IsJoined)
            {
                foreach (var subPair in pair.SubElementPairs)
                {
                    CopyPairDimensionsToCuttingElement(subPair);
                }
            }

            // Copies only for cutting elements whose category counts as a cutting MEP curve; a
            // null category is passed as -1. Existing cutting element dimensions are never
            // overwritten, and a pair without dimensions copies nothing.
            if (GlobalParametersOpenings
                .IsCuttingMepCurve(pair.CuttingElement.Category?.Id ?? -1) && 
                pair.CuttingElement.Dimensions == null && 
                pair.Dimentions != null)
            {
                // After this assignment, the Dimensions == null test in
                // CollectElementsForElementPairs no longer fires for this cutting element.
                pair.CuttingElement.Dimensions = pair.Dimentions;
            }
        }
    }
}
