/*
 * Reconciles an opening's depth once the change provider reports changes for its pair, and returns
 * an Updated result or null. Joined pairs take their depth from the joined insertion data: if
 * every sub-pair is a partial-depth cutout, the element's depth parameter is read back into the
 * inserted dimensions; otherwise the boundary depth is written to that parameter. Single pairs use
 * the revision insertion data. A partial-depth cutout is deleted and recreated through the opening
 * creator, and the pair is refreshed from the new instance; otherwise the same read-back or write
 * rule applies, keyed on the pair's own stored flag.
 */
using System;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.ErrorsReporting;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Geometry;
using EvmeVik.Utilities;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
    /// <summary>   A change dimensions. </summary>
    public class OpeningDepthUpdater : IOpeningUpdateProvider, IValueProvider<ElementPair, IOpeningUpdateResult>
    {
        private CoBimCoreManager _coCore;
        private OpeningUpdaterFactoryArgs _args;
        private IChangesProvider _changeProvider;
        private readonly ConfigurationVM _config;

        /// <summary>   Initializes a new instance of the &lt;see cref="OpeningDepthUpdater"/&gt; class. </summary>
        /// <param name="coCore">           The core co. </param>
        /// <param name="args">             The arguments. </param>
        /// <param name="changeProvider">   The change provider. </param>
        public OpeningDepthUpdater(CoBimCoreManager coCore, ConfigurationVM config,
            OpeningUpdaterFactoryArgs args, IChangesProvider changeProvider)
        {
            _coCore = coCore;
            _args = args;
            _changeProvider = changeProvider;
            _config = config;
        }

        /// <summary>   Provides the given item. </summary>
        /// <param name="item"> The item. </param>
        /// <returns>   An IOpeningUpdateResult. </returns>
        public IOpeningUpdateResult Provide(ElementPair item)
        {
            // Stays null when nothing changed, when the joined or revision data is missing, when
            // the depth parameter is missing or not a Double, or when writing the parameter fails,
            // so callers must handle a null result.
            IOpeningUpdateResult result = null;

            // Only pairs for which the change provider yields a non-empty list are processed; a
            // null list counts as no change.
            if (!_changeProvider.Provide(item).IsNullOrEmptyIList())
            {
                if (item.IsJoined)
                {
                    // The joined-opening provider supplies both the boundary and the sub-pairs it
                    // covers; without a boundary nothing is changed.
                    var joinedPair = _coCore.BimParser.JoinedOpeningUpdatedInsertionDataProvider.Provide(item);

                    if (joinedPair != null && joinedPair.Boundary != null)
                    {
                        // The depth parameter is looked up by its multi-language name and used
                        // only when it stores a Double, since both branches below read or write it
                        // as a number.
                        Parameter param = ParameterUtilsAc.GetMultiLanguageParameter(item.oElement, GlobalParametersOpenings.ParameterName_Depth);

                        if (param != null && param.StorageType == StorageType.Double)
                        {
                            // All is true for an empty Pairs collection, so a joined pair without
                            // sub-pairs also takes this read-back branch.
                            if (joinedPair.Pairs.All(pair => pair.InsertedDimentions.PartialDepthCutout))
                            {
                                // When every sub-pair is a partial-depth cutout, the element's
                                // current depth is kept and only copied into the stored inserted
                                // dimensions.
                                item.InsertedDimentions.Depth = param.GetParameterValueAsDoubleNotNullable();
                                result = new OpeningUpdateResult()
                                {
                                    Pair = item,
                                    UpdateResult = ElementChangeTypeResult.Updated
                                };
                            }
                            else
                            {
                                // A boundary depth equal to zero within the doubles tolerance is
                                // replaced by the largest sub-pair depth; with sub-pair depths 0.5
                                // and 0.8 the parameter receives 0.8. Pairs cannot be empty here,
                                // because All would have been true and the other branch taken.
                                if(joinedPair.Boundary.Depth.IsDoublesEqual(0))
                                {
                                    joinedPair.Boundary.Depth = joinedPair.Pairs.Max(x => x.Depth);
                                }
                                // The result is set only when SetParameterValue returns true; a
                                // failed write leaves it null.
                                if (param.SetParameterValue(joinedPair.Boundary.Depth))
                                {
                                    result = new OpeningUpdateResult()
                                    {
                                        Pair = item,
                                        UpdateResult = ElementChangeTypeResult.Updated
                                    };
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Non-joined pairs use the revision provider's dimension, shape and insertion
                    // data; a null return leaves the result null.
                    var insertionData = _coCore.BimParser.DimAndShapeForRevisionProvider.Provide(item);

                    if (insertionData != null)
                    {
                        // A partial-depth cutout is rebuilt rather than edited through its
                        // parameter: the old element is deleted, the document regenerated, and a
                        // new opening created from the same insertion data.
                        if(insertionData.DimAndShape.PartialDepthCutout)
                        {
                            DocumentUtils.DeleteElement(item.oElement);
                            _coCore.DocH.RegenerateDocument();
                            OpeningCreationResult crrs = _coCore.BimParser.OpeningCreator.Provide(new OpeningCreationData()
                            {
                                InsertionData = insertionData.InsertionData,
                                Pair = item,
                            });
                            // For round openings H and W are ordered so the larger becomes the
                            // outer diameter and DimOD and the smaller the inner diameter; with H
                            // 0.2 and W 0.3 the outer diameter is 0.3 and the inner 0.2.
                            if (crrs.DimAndShape.Shape == OpeningShape.Round)
                            {
                                var trios = new[]
                                {
                                    crrs.DimAndShape.H,
                                    crrs.DimAndShape.W
                                };

                                item.InsertedDimentions.HeightOrOuterDiameter = trios.Max(x => x);
                                item.InsertedDimentions.WidthOrInnerDiameter = trios.Min(x => x);
                                item.InsertedDimentions.DimOD = trios.Max(x => x);
                            }
                            else
                            {
                                item.InsertedDimentions.HeightOrOuterDiameter = crrs.DimAndShape.H;
                                item.InsertedDimentions.WidthOrInnerDiameter = crrs.DimAndShape.W;
                            }
                            // Depth is stored both in the inserted dimensions and on the pair
                            // itself.
                            item.InsertedDimentions.Depth = crrs.DimAndShape.Depth;
                            item.InsertedDimentions.PartialDepthCutout = crrs.DimAndShape.PartialDepthCutout;
                            item.Depth = crrs.DimAndShape.Depth;
                            // The pair is pointed at the new instance before
                            // AssignOpeningInfoAfterInsertion, so the opening information is taken
                            // from the recreated element.
                            item.oElement = crrs.Instance;
                            item.AssignOpeningInfoAfterInsertion(_coCore.DocH);
                            // The document is regenerated again and the cached host datum
                            // information cleared, so later lookups do not reuse entries built
                            // before the element was replaced.
                            _coCore.DocH.RegenerateDocument();
                            _coCore.BimParser.HostDatumInfoProviderCached.ClearCache();
                            result = new OpeningUpdateResult()
                            {
                                Pair = item,
                                UpdateResult = ElementChangeTypeResult.Updated
                            };
                        }
                        else
                        {
                            Parameter param = ParameterUtilsAc.GetMultiLanguageParameter(item.oElement, GlobalParametersOpenings.ParameterName_Depth);

                            if (param != null && param.StorageType == StorageType.Double)
                            {
                                // Here the pair's own stored partial-depth flag decides, not the
                                // revision data: a partial cutout keeps its parameter value, which
                                // is copied into the stored dimensions.
                                if (item.InsertedDimentions.PartialDepthCutout)
                                {
                                    item.InsertedDimentions.Depth = param.GetParameterValueAsDoubleNotNullable();
                                    result = new OpeningUpdateResult()
                                    {
                                        Pair = item,
                                        UpdateResult = ElementChangeTypeResult.Updated
                                    };
                                }
                                else
                                {
                                    // Otherwise the revision depth is written to the parameter; a
                                    // failed write leaves the result null.
                                    if (param.SetParameterValue(insertionData.DimAndShape.Depth))
                                    {
                                        result = new OpeningUpdateResult()
                                        {
                                            Pair = item,
                                            UpdateResult = ElementChangeTypeResult.Updated
                                        };
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
    }
}
