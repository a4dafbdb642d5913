/*
 * Detects whether an opening's Depth parameter no longer matches the depth the opening should
 * have, and returns at most one ChangeDepth entry. Joined openings are recalculated through
 * JoinedOpeningUpdatedInsertionDataProvider inside a transaction of their own, while single
 * openings use DimAndShapeForRevisionProvider. In both cases a partial-depth cutout is compared
 * with the depth recorded at insertion rather than with the recalculated depth. Any exception
 * yields no change.
 */
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Families;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.PositionChanges
{
    public class DepthChangeProviderByRecalculation : IChangesProvider, IChangesProviderGeneric<ElementPair,List<ElementChangeType>>
    {
        private CoBimCoreManager _coCore;
        public DepthChangeProviderByRecalculation(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }
        public List<ElementChangeType> Provide(ElementPair item)
        {
            List<ElementChangeType> res = new List<ElementChangeType>();
            try
            {
                ElementChangeType state = CheckOpeningDepth(item);
                if (state != ElementChangeType.None)
                {
                    res.Add(state);
                }
            }
            catch { }
            return res;
        }
        private ElementChangeType CheckOpeningDepth(ElementPair item)
        {
            ElementChangeType state = ElementChangeType.None;
            try
            {
                if (item.IsJoined)
                {
                    // Records whether the caller already has a started transaction, and its name,
                    // so that it can be reopened after the recalculation; the open transaction is
                    // committed first because the recalculation gets a transaction of its own.
                    bool transStarted = _coCore.DocH.Transaction != null && _coCore.DocH.Transaction.GetStatus() == TransactionStatus.Started;
                    string currentTransName = transStarted ? _coCore.DocH.Transaction.GetName() : "";
                    _coCore.DocH.CommitTransaction(false);
                    //start new transaction
                    bool trans = _coCore.DocH.StartTransaction(Ac.Mui.Localization.GetString("commandMepOpeningsRevision"));
                    try
                    {
                    JoinOpeningInsertionData jod = _coCore.BimParser.JoinedOpeningUpdatedInsertionDataProvider.Provide(item);
                    if (jod != null && jod.Boundary != null)
                    {
                        Parameter depthPar = item.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_Depth);
                        if (depthPar != null && depthPar.StorageType == StorageType.Double)
                        {
                            double currentParameterDepthValue = depthPar.GetParameterValueAsDoubleNotNullable();
                            // When every joined pair is a partial-depth cutout, the parameter is
                            // compared with the depth stored on the joined pair at insertion, or
                            // with 0 when no inserted dimensions exist, within
                            // 0.0032808398950131233.
                            if (jod.Pairs.All(pair => pair.InsertedDimentions.PartialDepthCutout))
                            {
                                if (!DoubleUtilities.IsDoublesEqual(currentParameterDepthValue, item.InsertedDimentions?.Depth ?? 0, 0.0032808398950131233))
                                {
                                    state = ElementChangeType.ChangeDepth;
                                }
                            }
                            else
                            {
                                // A zero boundary depth falls back to the deepest pair; for
                                // example, pair depths 0.4 and 0.6 give 0.6. That value is written
                                // into jod.Boundary, and this branch uses the wider tolerance
                                // 0.002.
                                if (DoubleUtilities.IsDoublesEqual(jod.Boundary.Depth, 0))
                                {
                                    jod.Boundary.Depth = jod.Pairs.Max(x => x.Depth);
                                }
                                if (!DoubleUtilities.IsDoublesEqual(currentParameterDepthValue, jod.Boundary.Depth, 0.002))
                                {
                                    state = ElementChangeType.ChangeDepth;
                                }
                            }
                        }
                    }
                    }
                    finally
                    {
                    // The commit and the reopening of the earlier transaction also run after an
                    // exception.
                    if (trans)
                    {
                        _coCore.DocH.CommitTransaction(true);
                    }
                    // The caller's transaction comes back under its old name but as a new
                    // transaction, because its earlier changes were already committed above.
                    if (transStarted)
                    {
                        _coCore.DocH.StartTransaction(currentTransName);
                    }
                    }
                }
                else
                {
                    return CheckOpeningDepth(item.oElement,item);
                }
            }
            catch { }
            return state;
        }

        /// <summary>
        /// Single-opening check: the Depth parameter must exist and store a double, and a null
        /// recalculation result leaves the state at None. A non-partial cutout is compared with the
        /// recalculated DimAndShape depth, a partial one with the inserted depth.
        /// </summary>
        private ElementChangeType CheckOpeningDepth(Element opening, ElementPair item)
        {
            ElementChangeType state = ElementChangeType.None;
            try
            {
                var dimAndShape = _coCore.BimParser.DimAndShapeForRevisionProvider.Provide(item);
                if (dimAndShape != null)
                {
                    Parameter depthPar = opening.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_Depth);
                    if (depthPar != null && depthPar.StorageType == StorageType.Double)
                    {
                        double currentParameterDepthValue = depthPar.GetParameterValueAsDoubleNotNullable();
                        if (item.InsertedDimentions.PartialDepthCutout)
                        {
                            if (!DoubleUtilities.IsDoublesEqual(currentParameterDepthValue, item.InsertedDimentions?.Depth ?? 0, 0.0032808398950131233))
                            {
                                state = ElementChangeType.ChangeDepth;
                            }
                        }
                        else if (!DoubleUtilities.IsDoublesEqual(currentParameterDepthValue, dimAndShape.DimAndShape.Depth, 0.0032808398950131233))
                        {
                            state = ElementChangeType.ChangeDepth;
                        }
                    }
                }
            }
            catch(Exception)
            {

            }
            return state;
        }

    }
}
