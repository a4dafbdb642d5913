/*
 * Detects whether an opening's depth parameter differs from the depth its current insertion data
 * calls for. It returns an empty list or one ElementChangeType.ChangeDepth. Provide delegates to
 * the private CheckOpeningDepth, which splits on IsJoined. Joined openings are checked against
 * JoinedOpeningUpdatedInsertionDataProvider inside a revision transaction that temporarily
 * replaces any transaction the hub has open. Other openings go to an overload that checks against
 * DimAndShapeForRevisionProvider. Each level catches its own exceptions and falls back to
 * ElementChangeType.None.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ac.Mui;
using EvmeVik.ElementUtils; 
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using TransactionStatus = Autodesk.Revit.DB.TransactionStatus;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.PositionChanges
{
    /// <summary>
    ///     Изменение глубиы проема
    /// </summary>
    public class DepthChangeProvider : IChangesProvider,
        IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
    {
        /// <summary>
        ///     Document Hub
        /// </summary>
        private CoBimCoreManager _coCore;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="coCore"></param>
        public DepthChangeProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }

        /// <summary>
        /// Проверить, изменилась ли глубина проема
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public List<ElementChangeType> Provide(ElementPair item)
        {
            var changesList = new List<ElementChangeType>();
            try
            {
                var changeTypeResult = CheckOpeningDepth(item);

                if (changeTypeResult != ElementChangeType.None)
                {
                    changesList.Add(changeTypeResult);
                }
            }
            catch
            {
                //ignored
            }

            return changesList;
        }


        /// <summary>
        ///     Проеверка глубины вставки проема
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private ElementChangeType CheckOpeningDepth(ElementPair item)
        {
            var changeTypeResult = ElementChangeType.None;
            try
            {
                //Если они были зажаты (в одной транзации вставка при двойнос клике)
                if (item.IsJoined)
                {
                    // Records whether the hub has a started transaction and its name, so a
                    // transaction of the same name can be reopened in the finally block; the name
                    // is empty when none was started.
                    var transactionStarted = _coCore.DocH.Transaction != null &&
                                             _coCore.DocH.Transaction.GetStatus() ==
                                             TransactionStatus.Started;
                    var transactionName = transactionStarted ? _coCore.DocH.Transaction.GetName() : "";

                    // Revit allows only one open transaction per document, so the current one is
                    // ended before the revision transaction starts.
                    _coCore.DocH.CommitTransaction(false);
                    var commandSetStart = _coCore.DocH.StartTransaction(Localization.GetString("commandMepOpeningsRevision"));
                    try
                    {
                    // The joined-opening insertion data is fetched while the revision transaction
                    // is open.
                    var dd = _coCore.BimParser.JoinedOpeningUpdatedInsertionDataProvider.Provide(item);
                    if (dd != null && dd.Boundary != null)
                    {
                        var depthPar = item.oElement.GetMultiLanguageParameter(
                            GlobalParametersOpenings.ParameterName_Depth);
                        if (depthPar != null && depthPar.StorageType == StorageType.Double)
                        {
                            var parameterDepthValue = depthPar.GetParameterValueAsDoubleNotNullable();
                            // A zero boundary depth is replaced by the deepest joined pair, and
                            // the value is written into dd itself. Example: a boundary depth of 0
                            // with pair depths 0.6 and 0.8 gives 0.8. If Pairs is empty, Max
                            // throws, the finally block still runs, and the outer catch returns
                            // None.
                            if (dd.Boundary.Depth.IsDoublesEqual(0))
                            {
                                dd.Boundary.Depth = dd.Pairs.Max(x => x.Depth);
                            }

                            // Joined openings use a tolerance of 0.0020, which is smaller than the
                            // tolerance in the single-opening overload.
                            if (!parameterDepthValue.IsDoublesEqual(dd.Boundary.Depth, 0.0020))
                            {
                                changeTypeResult = ElementChangeType.ChangeDepth;
                            }
                        }
                    }

                    }
                    finally
                    {
                    // The revision transaction is committed only if it was actually started here.
                    // An exception before this point still reaches the commit and the restart.
                    if (commandSetStart)
                    {
                        _coCore.DocH.CommitTransaction();
                    }

                    if (transactionStarted)
                    {
                        _coCore.DocH.StartTransaction(transactionName);
                    }
                    }
                }
                else
                {
                    // Openings that are not joined skip all transaction handling.
                    return CheckOpeningDepth(item.oElement, item);
                }
            }
            catch
            {
            }

            // Also None when the joined data, its Boundary or the depth parameter is missing.
            return changeTypeResult;
        }

        /// <summary>
        /// Внутренний метод проверки параметра "глубина" вставки проема
        /// </summary>
        /// <param name="opening">Вставка проема</param>
        /// <param name="item"></param>
        private ElementChangeType CheckOpeningDepth(Element opening, ElementPair item)
        {
            var changeTypeResult = ElementChangeType.None;
            try
            {
                // The expected depth comes from the same provider that the dimension check uses
                // for its recompute; a null result reports no change.
                var data = _coCore.BimParser.DimAndShapeForRevisionProvider.Provide(item);
                if (data != null)
                {
                    var depthPar =
                        opening.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_Depth);
                    // A missing depth parameter, or one not stored as a double, also gives None.
                    if (depthPar != null && depthPar.StorageType == StorageType.Double)
                    {
                        var parameterDepthValue = depthPar.GetParameterValueAsDoubleNotNullable();
                        // 1 mm in feet
                        if (!parameterDepthValue.IsDoublesEqual(data.DimAndShape.Depth, 0.0032808398950131233))
                        {
                            changeTypeResult = ElementChangeType.ChangeDepth;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return changeTypeResult;
        }
    }
}
