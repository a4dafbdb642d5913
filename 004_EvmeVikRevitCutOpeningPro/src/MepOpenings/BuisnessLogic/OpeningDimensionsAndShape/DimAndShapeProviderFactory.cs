/*
 * Works out the dimensions, shape and insertion data of an opening for each host–cutting element
 * pair, and caches the results by pair. Provide builds a key from both elements' unique guids and
 * returns a cached result if one exists. Otherwise it asks the parser's insertion-data provider
 * and then the dimension-and-shape provider, which is the predicate chain built by
 * DimAndShapeProviderFactory. ClearCache must be called before the first Provide, because the
 * dictionary is only created there.
 */
using System.Collections.Generic;
using EvmeVik.Common.ChainedRules.Implementations;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape
{
    /// <summary>
    /// Holds the outputs of one revision calculation: the computed dimensions and shape, the
    /// insertion data they came from, and the pair they were computed for.
    /// </summary>
    public class DimensionAndShapeRevisionResult
    {
        public DimensionsAndShape DimAndShape { get; private set; }

        public IOpeningInsertionData InsertionData { get; private set;}

        /// <summary>
        /// For fitting cutting elements this is the recalculated pair, not the pair passed to
        /// Provide.
        /// </summary>
        public ElementPair Pair { get; private set;}

        public DimensionAndShapeRevisionResult(DimensionsAndShape dimAndShape, IOpeningInsertionData insertionData, ElementPair pair)
        {
            DimAndShape = dimAndShape;
            InsertionData = insertionData;
            Pair = pair;
        }
    }

    public class DimensionAndShapeForRevisionProvider
    {
        private CoBimCoreManager _coCore;

        /// <summary>
        /// Keyed by "hostGuid-cuttingGuid" and stays null until ClearCache runs; a Provide call
        /// before that throws inside the try and returns null.
        /// </summary>
        private Dictionary<string, DimensionAndShapeRevisionResult> _cachedPairs;

        public DimensionAndShapeForRevisionProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }

        /// <summary>
        /// Returns null when the shape provider yields nothing or when any step throws, since the
        /// catch swallows every exception.
        /// </summary>
        public DimensionAndShapeRevisionResult Provide(ElementPair item)
        {
            DimensionAndShapeRevisionResult result = null;
            try
            {
                var hElementId = item.HostElement.UniqueGuidByLinkInstance;
                var cElementId = item.CuttingElement.UniqueGuidByLinkInstance;

                // Order matters: A-B and B-A are different keys, so the host guid must come first.
                var pairId = hElementId + "-" + cElementId;

                if (_cachedPairs.ContainsKey(pairId))
                {
                    return _cachedPairs[pairId];
                }


                IOpeningInsertionData insertionData = null;
                DimensionsAndShape dimAndShape = null;
                ElementPair oPair = item;
                // Fittings get a recalculated pair with fitting geometry filled in, and the pair's
                // forms are copied back from the original item. Insertion data and shape are then
                // computed from that recalculated pair.
                if (GlobalParametersOpenings.IsFittingCuttingElement(item.CuttingElement.oElement))
                {
                    ElementPair recalcPair = _coCore.BimParser.ElementPairRecalculationProvider.Provide(item);
                    recalcPair = _coCore.BimParser.FittingGeometryInformationProvider.FillFittingElementsInfo(recalcPair);
                    recalcPair.ElementForm = item.ElementForm;
                    recalcPair.CurrentElementForm = item.CurrentElementForm;

                    oPair = recalcPair;

                    insertionData = _coCore.BimParser.InsertionDataByPlanesCachedProvider.Provide(recalcPair);
                    dimAndShape = _coCore.BimParser.DimAndShapeProvider.Provide
                    (new OpeningCreationData
                    {
                        InsertionData = insertionData,
                        Pair = recalcPair
                    });
                }
                else
                {
                    insertionData = _coCore.BimParser.InsertionDataByPlanesCachedProvider.Provide(item);

                    dimAndShape = _coCore.BimParser.DimAndShapeProvider.Provide
                    (new OpeningCreationData
                    {
                        InsertionData = insertionData,
                        Pair = item
                    });
                }

                // Only non-null shapes are cached, so a pair that yields no shape is recalculated
                // on every call.
                if (dimAndShape != null)
                {
                    result = new DimensionAndShapeRevisionResult(dimAndShape, insertionData, oPair);


                    if (!_cachedPairs.ContainsKey(pairId))
                    {
                        _cachedPairs.Add(pairId, result);
                    }
                    else
                    {
                        _cachedPairs[pairId] = result;
                    }
                }


            }
            catch (System.Exception)
            {
            }


            
            return result;
        }

        /// <summary>
        /// Replaces the dictionary instead of clearing it, which also creates it the first time.
        /// </summary>
        public void ClearCache()
        {
            _cachedPairs = new Dictionary<string, DimensionAndShapeRevisionResult>();
        }
    }


    /// <summary>
    /// Builds the shape provider as a linked chain of predicate–provider steps. A straight wall, a
    /// floor, ceiling or roof, and structural framing each use the general provider. An arc wall
    /// uses the plane-based arc provider. Anything else falls through to the null provider at the
    /// end.
    /// </summary>
    class DimAndShapeProviderFactory :
    IFactory<IValueProvider<OpeningCreationData, DimensionsAndShape>, CoBimCoreManager>
    {
        public IValueProvider<OpeningCreationData, DimensionsAndShape> Construct(CoBimCoreManager docH)
        {
            return new ChainValueProvider<OpeningCreationData, DimensionsAndShape>
            {
                Predicate = OpeningCreatorProviderFactory.IsSimpleWall,
                ValueProvider = new DimAndShapeGeneralProvider(docH),
                NextValueProvider = new ChainValueProvider<OpeningCreationData, DimensionsAndShape>
                {
                    Predicate = OpeningCreatorProviderFactory.IsArcWall,
                    ValueProvider = new DimAndShapeInArcWallByPlanesProvider(docH),
                    NextValueProvider = new ChainValueProvider<OpeningCreationData, DimensionsAndShape>
                    {
                        Predicate = OpeningCreatorProviderFactory.IsSimpleFloorCeilingRoof,
                        ValueProvider = new DimAndShapeGeneralProvider(docH),
                        NextValueProvider = new ChainValueProvider<OpeningCreationData, DimensionsAndShape>
                        {
                            Predicate = OpeningCreatorProviderFactory.IsStructuralFraming,
                            ValueProvider = new DimAndShapeGeneralProvider(docH),
                            NextValueProvider = new DimAndShapeNullProvider()
                        }
                    }

                }
            
            };
        }
    }

}
