/*
 * Brings an opening's family and type in line with the pair's stored FamilyAndType after a
 * reported change. In undo and XML-import mode a matching symbol is found, looked up after
 * loading, or chosen by shape, then applied with ChangeTypeId. If that fails during XML import,
 * the opening is deleted and reinserted inside a sub-transaction, and the rebuilt pair is
 * returned. A type change that still fails yields FailedToChangeType. In other modes the element
 * is left as it is and the pair's FamilyAndType is refreshed from it.
 */
using System;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.ErrorsReporting;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using Autodesk.Revit.DB;
using EvmeVik.Utilities;
using EvmeVik.Utilities;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using System.Collections.Generic;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
    /// <summary>   A change family and type. </summary>
    public class OpeningTypeUpdater : IOpeningUpdateProvider, IValueProvider<ElementPair, IOpeningUpdateResult>
    {
        private CoBimCoreManager _coCore;
        private OpeningUpdaterFactoryArgs _args;
        private IChangesProvider _changeProvider;
        private readonly ConfigurationVM _config;

        /// <summary>   Initializes a new instance of the &lt;see cref="OpeningTypeUpdater"/&gt; class. </summary>
        /// <param name="coCore">           The core co. </param>
        /// <param name="args">             The arguments. </param>
        /// <param name="changeProvider">   The change provider. </param>
        public OpeningTypeUpdater(CoBimCoreManager coCore, ConfigurationVM config,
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
            // Null only when the change provider reports nothing.
            IOpeningUpdateResult result = null;
            
            if (!_changeProvider.Provide(item).IsNullOrEmptyIList())
            {
                if (_args.Undo
                    || _args.Mode == WorkMode.UpdateFromXmlImport)
                {
                    // In undo and XML-import mode the stored FamilyAndType is the target the
                    // element is changed to.
                    FamilySymbol fs = GetOpeningFamilySymbol(item);

                    // The result is created with the original pair before the type change, so the
                    // UpdateResult below is set on it; only a successful reinsertion replaces it.
                    result = new OpeningUpdateResult()
                    {
                        Pair = item
                    };

                    ElementId id = ElementId.InvalidElementId;
                    if (fs != null)
                    {
                        // The id returned by ChangeTypeId is compared with InvalidElementId below
                        // to tell success from failure; when no symbol is found, id stays invalid.
                        id = item.oElement.ChangeTypeId(fs.Id);
                    }
                    
                    // Reinsertion is tried only for XML import; in undo a failed type change is
                    // reported as FailedToChangeType without touching the element.
                    if (id == ElementId.InvalidElementId
                        && _args.Mode == WorkMode.UpdateFromXmlImport)
                    {
                        // A null return, from a failed insertion or a caught exception, falls
                        // through to FailedToChangeType because id is still invalid.
                        ElementPair newPair = ReinsertOpening(item);

                        if (newPair != null)
                        {
                            result = new OpeningUpdateResult()
                            {
                                Pair = newPair,
                                UpdateResult = ElementChangeTypeResult.Updated
                            };

                            // Returns early with the rebuilt pair, so the status checks below,
                            // which test the still-invalid id, are not reached.
                            return result;
                        }
                    }

                    if (id != ElementId.InvalidElementId)
                    {
                        result.UpdateResult = ElementChangeTypeResult.Updated;
                    }
                    else
                    {
                        result.UpdateResult = ElementChangeTypeResult.FailedToChangeType;
                    }
                }
                else
                {
                    // Outside undo and import the element is not changed; its current family and
                    // type name is written to the pair.
                    item.FamilyAndType = ElementInfoUtils.GetFamilyAndTypeName(item.oElement, true);
                    result = new OpeningUpdateResult() { Pair = item, UpdateResult = ElementChangeTypeResult.Updated };
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes the opening and creates a new one for the pair inside a sub-transaction,
        /// returning the updated pair, or null when the insertion data or creation fails their
        /// checks or an exception is thrown. subTransactionClosed records the commit with false on
        /// success, so the catch block does not commit a second time.
        /// </summary>
        private ElementPair ReinsertOpening(ElementPair item)
        {
            ElementPair newPair = null;
            bool subTransactionClosed = false;
            
            try
            {
                // The old element is deleted and the document regenerated before insertion data is
                // computed for the pair.
                _coCore.DocH.StartSubTransaction();
                DocumentUtils.DeleteElement(item.oElement);
                _coCore.DocH.RegenerateDocument();

                if (GlobalParametersOpenings.IsFittingCuttingElement(item.CuttingElement.Category.Id))
                {
                    // Recalculation returns a new pair, so the stored family and type, both
                    // identifiers and the opening status are copied over to keep the reinserted
                    // opening linked to its record; as an inserted pair, its stored cut offset is
                    // not converted again.
                    var originalFamilyAndType = item.FamilyAndType;
                    var originalGuid = item.GUID;
                    var originalPairGuid = item.PairGuid;
                    var originalOpeningStatus = item.OpeningStatus;
                    item = _coCore.BimParser.ElementPairRecalculationProvider.Provide(item);
                    item.FamilyAndType = originalFamilyAndType;
                    item.GUID = originalGuid;
                    item.PairGuid = originalPairGuid;
                    item.OpeningStatus = originalOpeningStatus;
                }
                
                // item is the recalculated pair here for fitting cutting elements and the original
                // pair otherwise.
                IOpeningInsertionData ind = _coCore.BimParser.InsertionDataProvider.Provide(item);

                if (ind != null && ind.IsValid())
                {
                    OpeningCreationData opCrDt = new OpeningCreationData()
                    {
                        InsertionData = ind,
                        Pair = item,
                    };

                    var opCrDtResult = _coCore.BimParser.OpeningCreator.Provide(opCrDt);

                    if (opCrDtResult != null && opCrDtResult.IsValid())
                    {
                        // Success commits with false, while every failure path commits with true.
                        _coCore.DocH.CommitSubTransaction(false);
                        subTransactionClosed = true;

                        if (opCrDtResult.DimAndShape != null)
                        {
                            if (opCrDtResult.DimAndShape.Shape == OpeningShape.Round)
                            {
                                // For round shapes the larger of H and W becomes the outer
                                // diameter and DimOD and the smaller the inner; H 0.3 and W 0.3
                                // give 0.3 for both.
                                List<double> trios = new List<double>()
                                {
                                    opCrDtResult.DimAndShape.H,
                                    opCrDtResult.DimAndShape.W
                                };

                                item.InsertedDimentions.HeightOrOuterDiameter = trios.Max(x => x);
                                item.InsertedDimentions.WidthOrInnerDiameter = trios.Min(x => x);
                                item.InsertedDimentions.DimOD = trios.Max(x => x);
                            }
                            else
                            {
                                item.InsertedDimentions.HeightOrOuterDiameter = opCrDtResult.DimAndShape.H;
                                item.InsertedDimentions.WidthOrInnerDiameter = opCrDtResult.DimAndShape.W;
                            }

                            item.Depth = opCrDtResult.DimAndShape.Depth;
                            item.InsertedDimentions.Depth = opCrDtResult.DimAndShape.Depth;
                            item.InsertedDimentions.PartialDepthCutout = opCrDtResult.DimAndShape.PartialDepthCutout;
                            // Dimensions are written to the new instance; it is assigned to the
                            // item on the next line.
                            opCrDtResult.DimAndShape.SetDimensions(opCrDtResult.Instance);
                        }

                        item.oElement = opCrDtResult.Instance;
                        // Elevation is calculated and opening info assigned only after oElement
                        // points at the new instance.
                        item.CalculateElevation(_coCore.DocH.UiApp, false);
                        item.AssignOpeningInfoAfterInsertion(_coCore.DocH);
                        newPair = item;
                    }
                    else
                    {
                        // A failed creation or invalid insertion data commits with true and
                        // returns null.
                        _coCore.DocH.CommitSubTransaction(true);
                    }
                }
                else
                {
                    _coCore.DocH.CommitSubTransaction(true);
                }
            }
            catch (Exception e)
            {
                // Any exception is traced, the sub-transaction is committed with true unless it
                // was already committed, and null is returned, so the caller reports the same
                // outcome as a failed insertion.
                System.Diagnostics.Trace.TraceError(e.ToString());
                if (!subTransactionClosed)
                {
                    _coCore.DocH.CommitSubTransaction(true);
                }
            }

            return newPair;
        }


        /// <summary>
        /// Finds the symbol in three steps. First it matches the family:type string against the
        /// Generic Model symbols already in the element's document. Next, when LoadOpeningFamilies
        /// succeeds for the family name before the colon in the current project document, it asks
        /// for the pair's symbol. Last, it takes the symbol for the pair's current shape. The
        /// string must split into exactly two parts on the colon, so a name with no colon or two
        /// colons skips the first two steps.
        /// </summary>
        private FamilySymbol GetOpeningFamilySymbol(ElementPair item)
        {
            FamilySymbol fs = null;

            if (!string.IsNullOrWhiteSpace(item.FamilyAndType))
            {
                string[] name = item.FamilyAndType.Split(new[] { ":" }, StringSplitOptions.None);
                if (name != null && name.Length == 2)
                {
                    var list = CollectorUtils.GetFamilySymbolsOfCategory(item.oElement.Document, BuiltInCategory.OST_GenericModel);
                    if (!list.IsNullOrEmpty())
                    {
                        // Both parts are trimmed, so a value with spaces around the colon also
                        // matches; part 1 is passed as the type name and part 0 as the family
                        // name.
                        fs = CollectorUtils.GetFamilySymbolByNameAndFamilyName(name[1].Trim(), name[0].Trim(), list, true);
                    }
                }
            }

            if (fs == null)
            {
                // The null-conditional split lets a null FamilyAndType pass through to the shape
                // fallback.
                string[] name = item.FamilyAndType?.Split(new[] { ":" }, StringSplitOptions.None);
                if (name != null && name.Length == 2 && CutDocumentManager.LoadOpeningFamilies(_coCore.DocH.CurrentProjectDocument, name[0].Trim()))
                {
                    fs = CutDocumentManager.GetOpeningSymbolByOpeningPair(_coCore.DocH.CurrentProjectDocument, item);
                }
            }

            if (fs == null)
            {
                fs = CutDocumentManager.GetOpeningSymbolByOpeningShape(_coCore.DocH.CurrentProjectDocument, item.CurrentElementForm);
            }

            return fs;
        }
    }
}
