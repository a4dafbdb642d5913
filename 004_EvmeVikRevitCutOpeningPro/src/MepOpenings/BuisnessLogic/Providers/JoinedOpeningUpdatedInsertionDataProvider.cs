/*
 * Works out the insertion data a joined opening would get once unjoined, by trial-running the
 * unjoin on a copy of the pair inside a sub-transaction and then rolling it back. The cloned pair
 * goes first to the BIM parser to collect its elements, then through the unjoin chain. The
 * resulting pairs have their depth refreshed from the regenerated document and are passed to the
 * insertion-info provider. A result is returned only when it has a Boundary; any failure yields
 * null.
 */
using System;
using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using Autodesk.Revit.DB;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;
using EvmeVik.Utilities;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;

public class JoinedOpeningUpdatedInsertionDataProvider: IJoinedOpeningUpdatedInsertionDataProvider
{
    private CoBimCoreManager _docH;
    private IOpeningProcessorChain _openingsUnjoiner;
    private IValueProvider<List<ElementPair>, JoinOpeningInsertionData> _insertionInfoProvider;
    /// <summary>
    /// The unjoin chain gets a recalculated-pair provider, which itself uses a pair-info filler,
    /// plus an opening-insertion provider. Every collaborator is built from the same manager passed
    /// in here.
    /// </summary>
    public JoinedOpeningUpdatedInsertionDataProvider(CoBimCoreManager docH)
    {
        _docH = docH;
        var openingInsertionDataProvider = new OpeningInserterFactory().Construct(docH);
        var pairInfoFillerProvider = new PairInfoFillerProvider(docH);
        var recalculatedPairsProvider =
            new RecalculatedPairProvider(docH, pairInfoFillerProvider);
        _openingsUnjoiner = new OpeningUnjoinChainFactory(recalculatedPairsProvider, openingInsertionDataProvider).Construct(docH);
        _insertionInfoProvider = new InsertionInfoProviderFactory(docH).Construct();
    }

    public JoinOpeningInsertionData Provide(ElementPair item)
    {
        try
        {
            JoinOpeningInsertionData result = null;
            // The XML-serialization clone is a separate object, so changes made while parsing and
            // unjoining fall on the copy rather than on the caller's pair.
            var clonedItem = item.CloneObjectByXmlSerialization<ElementPair>();

            if (clonedItem == null)
                return result;

            // A sub-transaction lets the document edits made during unjoining be undone by the
            // RollBack below.
            var transaction = new SubTransaction(_docH.DocH.Doc);

            try
            {
                transaction.Start();

                var parser = _docH.BimParser;
                // Elements must be collected for the clone before the unjoin chain can process it.
                parser.CollectElementsForElementPairs(new List<ElementPair> { clonedItem }, false);

                var objectsUnjoinInfo = _openingsUnjoiner?.ProcessOpenings(new List<ElementPair> { clonedItem }, null);


                if (CollectionUtils.IsNullOrEmptyIList(objectsUnjoinInfo) == false)
                {
                    // Regeneration makes parameter values such as depth reflect the edits made by
                    // the unjoin.
                    _docH.DocH.RegenerateDocument();


                    foreach (var elementPair in objectsUnjoinInfo)
                    {
                        if (elementPair.oElement != null)
                        {
                            var parameter =
                                elementPair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings
                                    .ParameterName_Depth);
                            // The depth read from each opening element overwrites the pair's
                            // stored depth before insertion data is built.
                            elementPair.Depth = parameter.GetParameterValueAsDoubleNotNullable();
                        }
                    }

                    result = _insertionInfoProvider?.Provide(objectsUnjoinInfo);
                }

                // The result is computed while the edits are still in place, then the document is
                // reverted. A result without a Boundary falls through to the null return.
                transaction.RollBack();
                if (result != null && result.Boundary != null)
                {
                    return result;
                }
            }
            catch (Exception)
            {
                // RollBack is attempted only while the transaction is still started, since the
                // exception may have come after the earlier rollback.
                if (transaction.GetStatus() == TransactionStatus.Started)
                {
                    transaction.RollBack();
                }
            }
        }
        catch
        {
        }

        // Null covers a failed clone, an empty unjoin result, a missing boundary, or any swallowed
        // exception.
        return null;
    }
}
