/*
 * Moves an opening to a recalculated position when any of several change providers reports a
 * change for its pair. The pair is recalculated, the old opening deleted inside a sub-transaction,
 * and an opening created from new insertion data so that its location point can be read before the
 * sub-transaction is committed with true. The point is then assigned to the location of item's
 * element, and the recalculated cutting element, dimensions and depth are copied onto item. If
 * creation fails or no intersection is found for the location line, the pair is marked for
 * deletion instead.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.ErrorsReporting;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using Autodesk.Revit.DB;
using EvmeVik.Revit.CutOpeningPro.Models.Partial;
using EvmeVik.Utilities;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ElementALignmentManager;
using EvmeVik.Revit.RevitUtils.Extentions;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
    /// <summary>   A change position xyz. </summary>
    public class OpeningMepCurvePositionUpdater : IOpeningUpdateProvider, IValueProvider<ElementPair, IOpeningUpdateResult>
    {
        private CoBimCoreManager _coCore;
        private OpeningUpdaterFactoryArgs _args;
        private List<IChangesProvider> _changeProviders;
        private readonly ConfigurationVM _config;

        /// <summary>   Initializes a new instance of the &lt;see cref="OpeningMepCurvePositionUpdater"/&gt; class. </summary>
        /// <param name="coCore">           The core co. </param>
        /// <param name="args">             The arguments. </param>
        /// <param name="changeProvider">   The change provider. </param>
        public OpeningMepCurvePositionUpdater(CoBimCoreManager coCore, ConfigurationVM config,
            OpeningUpdaterFactoryArgs args, List<IChangesProvider> changeProviders)
        {
            _coCore = coCore;
            _args = args;
            _changeProviders = changeProviders;
            _config = config;
        }

        /// <summary>   Provides the given item. </summary>
        /// <param name="item"> The item. </param>
        /// <returns>   An IOpeningUpdateResult. </returns>
        public IOpeningUpdateResult Provide(ElementPair item)
        {
            // Null only when no provider reports a change or the recalculated pair is excluded;
            // every other path returns Updated, including those that mark the pair for deletion.
            IOpeningUpdateResult result = null;

            // A non-empty list from any one of the change providers is enough.
            if (_changeProviders.Any(x => !x.Provide(item).IsNullOrEmptyIList()))
            {

                // Recalculation returns a separate pair that supplies the insertion data, while
                // item stays the pair that is updated and returned.
                ElementPair pInfo = _coCore.BimParser.ElementPairRecalculationProvider.Provide(item);

                // The pair is skipped only when the exclude category is not None and the exclude
                // reason is not NotExcluded.
                if (pInfo.ExcludeCategory == ExcludeCategory.None || pInfo.ExcludeReason == ExcludeReason.NotExcluded)
                {
                    // Deletion, regeneration and creation happen inside one sub-transaction, and
                    // each branch below commits it with true exactly once.
                    _coCore.DocH.StartSubTransaction();
                    DocumentUtils.DeleteElement(_coCore.DocH.Doc, item.oElement);
                    _coCore.DocH.RegenerateDocument();

                    var oic = _coCore.BimParser.InsertionDataProvider.Provide(pInfo);

                    if (oic != null && oic.IsValid())
                    {
                        OpeningCreationResult ocdres = _coCore.BimParser.OpeningCreator.Provide(new OpeningCreationData()
                        {
                            Pair  = pInfo, InsertionData = oic
                        });

                        if (ocdres != null && ocdres.IsValid())
                        {
                            // The point is read from the created instance before the
                            // sub-transaction is committed.
                            XYZ point = ocdres.Instance.GetLocationPointPoint();

                            _coCore.DocH.CommitSubTransaction(true);

                            // The location point of item's element is set to the new point, and
                            // item takes the recalculated cutting element.
                            item.oElement.GetLocationPoint().Point = point;
                            item.CuttingElement = pInfo.CuttingElement;

                            if (ocdres.DimAndShape != null)
                            {
                                // For round shapes the larger of H and W becomes the outer
                                // diameter and DimOD and the smaller the inner; H 0.1 and W 0.12
                                // give outer 0.12 and inner 0.1.
                                if (ocdres.DimAndShape.Shape == OpeningShape.Round)
                                {
                                    List<double> doubles = new List<double>()
                                        {
                                            ocdres.DimAndShape.H,
                                            ocdres.DimAndShape.W
                                        };

                                    item.InsertedDimentions.HeightOrOuterDiameter = doubles.Max(x => x);
                                    item.InsertedDimentions.WidthOrInnerDiameter = doubles.Min(x => x);
                                    item.InsertedDimentions.DimOD = doubles.Max(x => x);
                                }
                                else
                                {
                                    item.InsertedDimentions.HeightOrOuterDiameter = ocdres.DimAndShape.H;
                                    item.InsertedDimentions.WidthOrInnerDiameter = ocdres.DimAndShape.W;
                                }

                                item.Depth = ocdres.DimAndShape.Depth;

                                // Dimensions are written to item's element, not to the created
                                // instance.
                                ocdres.DimAndShape.SetDimensions(item.oElement);
                            }

                            item.AssignOpeningInfoAfterInsertion(_coCore.DocH);
                        }
                        else
                        {
                            _coCore.DocH.CommitSubTransaction(true);
                            // A failed creation, like an IntersectionNotFoundForLocationLine
                            // status, marks the pair for deletion; any other insertion failure
                            // leaves its state unchanged.
                            item.PairStateType = ElementChangeType.Delete;
                        }
                    }
                    else if (oic != null && oic.InsertionStatus == ExcludeReason.IntersectionNotFoundForLocationLine)
                    {
                        _coCore.DocH.CommitSubTransaction(true);
                        item.PairStateType = ElementChangeType.Delete;
                    }
                    else
                    {
                        _coCore.DocH.CommitSubTransaction(true);
                    }

                    result = new OpeningUpdateResult()
                    {
                        Pair = item,
                        UpdateResult = ElementChangeTypeResult.Updated
                    };
                }
            }
            
            return result;
        }
    }
}
