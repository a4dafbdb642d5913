/*
 * Works out which single change, or set of changes, applies to one opening pair by running a list
 * of child change providers and then reducing their combined output. A pair with no current
 * element is reported as Add. A pair that carries sub-pairs loaded from XML is first unjoined
 * temporarily inside a revision transaction, and each split-off opening is checked against its XML
 * counterpart by the same children. Any other pair is passed to each child in list order. When the
 * combined list is reduced, Delete outranks CuttingElementNotFound, which outranks Unjoin.
 */
using Ac.Mui;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.CuttingElementCheckers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.DimensionsChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ElevationChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.HostChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.MepCurveDimensionsChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.OffsetChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ParametetValuesChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.PositionChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ShapeChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.SystemChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.TypeChanges;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider
{
    /// <summary>
    /// Composite provider; the children it runs, and their order, are fixed by whoever constructs
    /// it, such as the matching factory.
    /// </summary>
    public class MepOpeningChangesProvider : IChangesProvider,
                                             IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
    {
        /// <summary>
        /// Shared manager giving access to the document helper, the parser caches and the unjoiner
        /// used during analysis.
        /// </summary>
        private CoBimCoreManager _coCore;
        /// <summary>
        /// Child providers, run in list order; an earlier child can end the run before later ones
        /// are called.
        /// </summary>
        private List<IChangesProvider> _changesProviders;

        public MepOpeningChangesProvider(CoBimCoreManager coCore,
                                         List<IChangesProvider> changeProviders)
        {
            _coCore = coCore;
            _changesProviders = changeProviders;
        }

        /// <summary>
        /// A null item, or an item without a current element, yields [Add]. An empty or null child
        /// list yields an empty result. Otherwise the result is either the raw list from the first
        /// child that reported Delete or Unjoin, or the merged list reduced by priority.
        /// </summary>
        public List<ElementChangeType> Provide(ElementPair item)
        {
            List<ElementChangeType> changes = new List<ElementChangeType>();
            // Drops cached dimension and shape results before any child runs, so they are computed
            // again for this pair.
            _coCore.BimParser.DimAndShapeForRevisionProvider.ClearCache();

            if (item?.oElement != null)
            {
                if (!CollectionUtils.IsNullOrEmptyIList(_changesProviders))
                {
                    if (!CollectionUtils.IsNullOrEmptyIList(item.SubElementPairsFromXml))
                    {
                        changes = AnalyzeJoindPairWithComparisionToImportedXml(item);
                        // An Unjoin means the XML sub-pairs become the pair's sub-pairs. Every
                        // current sub-pair that equals, or is a sub-opening of, any XML sub-pair
                        // is removed, and then all XML sub-pairs are appended.
                        if (changes.Any(x => x == ElementChangeType.Unjoin))
                        {
                            item.SubElementPairs.RemoveAll(pair => item.SubElementPairsFromXml.Any(p => ElementPairUtils.IsEqualOrSubOpening(pair, p)));
                            item.SubElementPairs.AddRange(item.SubElementPairsFromXml);
                        }
                    }
                    else
                    {
                        // Children run in order. The first one that reports Delete or Unjoin ends
                        // the loop, and its own list is returned unfiltered, so it can still
                        // contain other change types beside them.
                        foreach (var provider in _changesProviders)
                        {
                            var changesFromProvider = provider.Provide(item);
                            if (!CollectionUtils.IsNullOrEmptyIList(changesFromProvider))
                            {
                                changes.AddRange(changesFromProvider);
                                if (changesFromProvider.Any(x => x == ElementChangeType.Delete ||
                                                                x == ElementChangeType.Unjoin))
                                {
                                    return changesFromProvider;
                                }
                            }
                        }
                    }

                    // Reduces to one dominant type when one is present. For example, [ChangeForm,
                    // CuttingElementNotFound] becomes [CuttingElementNotFound]; a list holding
                    // none of the three priority types is returned as merged.
                    if (!CollectionUtils.IsNullOrEmptyIList(changes))
                    {
                        if (changes.Any(x => x == ElementChangeType.Delete))
                        {
                            changes.RemoveAll(x => x != ElementChangeType.Delete);
                            return changes;
                        }
                        if (changes.Any(x => x == ElementChangeType.CuttingElementNotFound))
                        {
                            changes.RemoveAll(x => x != ElementChangeType.CuttingElementNotFound);
                            return changes;
                        }
                        if (changes.Any(x => x == ElementChangeType.Unjoin))
                        {
                            changes.RemoveAll(x => x != ElementChangeType.Unjoin);
                            return changes;
                        }
                    }
                }
            }
            else
            {
                changes.Add(ElementChangeType.Add);
            }

            return changes;
        }

        /// <summary>
        /// Returns [Unjoin] if any split-off opening differs from its XML counterpart, and an empty
        /// list otherwise. To do the temporary unjoin it has to commit the caller's open
        /// transaction, run inside its own transaction and subtransaction, and afterwards reopen a
        /// transaction under the caller's saved name.
        /// </summary>
        private List<ElementChangeType> AnalyzeJoindPairWithComparisionToImportedXml(ElementPair item)
        {
            List<ElementChangeType> changes = new List<ElementChangeType>();
            // Only a transaction whose status is Started counts; its name is kept so a transaction
            // can be restarted under that name at the end.
            bool hasTransaction = _coCore.DocH.Transaction != null
                               && _coCore.DocH.Transaction.GetStatus() == Autodesk.Revit.DB.TransactionStatus.Started;
            string transactionName = hasTransaction ? _coCore.DocH.Transaction.GetName() : "";
            _coCore.DocH.CommitTransaction();
            // The returned flag decides whether this method commits the revision transaction
            // itself.
            var cont = _coCore.DocH.StartTransaction(Localization.GetString("commandMepOpeningsRevision"));

            _coCore.DocH.StartSubTransaction();
            {
                try
                {
                    // The cached host datum entry for this host is removed so that it is read
                    // again after the unjoin. It is removed a second time after regeneration for
                    // the same reason.
                    _coCore.BimParser.HostDatumInfoProviderCached.RemoveItem(item.HostElement.UniqueGuidByLinkInstance);
                    var unjoinedPairs = _coCore.BimParser.OpeningUnjoinerTmp.Construct(new List<ElementPair>() { item });
                    if (!CollectionUtils.IsNullOrEmptyIList(unjoinedPairs))
                    {
                        // Regenerates so that children read geometry that reflects the unjoin.
                        _coCore.DocH.RegenerateDocument();
                        _coCore.BimParser.HostDatumInfoProviderCached.RemoveItem(item.HostElement.UniqueGuidByLinkInstance);
                        // Removes the entry that keeps the joined item's own GUID, leaving only
                        // the split-off openings.
                        unjoinedPairs.RemoveAll(pair => pair.GUID == item.GUID);
                        foreach (ElementPair unjoinedPair in unjoinedPairs)
                        {
                            // Matches the split-off opening to an XML sub-pair. If that sub-pair
                            // has sub-pairs of its own, the search goes one level deeper. An
                            // opening with no match at either level is skipped.
                            ElementPair xmlPair = item.SubElementPairsFromXml.Find(i => ElementPairUtils.IsEqualOrSubOpening(unjoinedPair, i));
                            if (!CollectionUtils.IsNullOrEmptyIList(xmlPair?.SubElementPairs))
                            {
                                xmlPair = xmlPair.SubElementPairs.Find(i => ElementPairUtils.IsEqualOrSubOpening(unjoinedPair, i));
                            }

                            if (xmlPair == null)
                            {
                                continue;
                            }

                            // The session state is overwritten below so that children see a
                            // temporarily unjoined pair; it is restored after this opening is
                            // checked.
                            var stateBefore = xmlPair.PairStateTypeInSession;

                            if (xmlPair != null)
                            {
                                // The XML pair takes on the live element's identity (element,
                                // GUID, Id, pair GUID, original pair). Children then compare the
                                // values recorded in XML with the unjoined element as it now
                                // stands.
                                xmlPair.PairStateTypeInSession = ElementChangeType.TemporaryUnjoined;
                                xmlPair.PairGuid = unjoinedPair.PairGuid;
                                xmlPair.OriginalPair = unjoinedPair;
                                xmlPair.oElement = unjoinedPair.oElement;
                                xmlPair.GUID = unjoinedPair.GUID;
                                xmlPair.Id = unjoinedPair.Id;
                            }

                            foreach (var provider in _changesProviders)
                            {
                                // For a pair whose state is Add, the DimensionsChangeProvider is
                                // not run.
                                if (xmlPair.PairStateType == ElementChangeType.Add &&
                                    provider is DimensionsChangeProvider)
                                {
                                    continue;
                                }
                                var temporaryUnjoinChanges = provider.Provide(xmlPair);
                                if (!CollectionUtils.IsNullOrEmptyIList(temporaryUnjoinChanges))
                                {
                                    // Any reported type other than Add or None counts as Unjoin.
                                    // Only one Unjoin is added, and the remaining children are not
                                    // run.
                                    if (temporaryUnjoinChanges.Any(change => change != ElementChangeType.Add && change != ElementChangeType.None))
                                    {
                                        changes.Add(ElementChangeType.Unjoin);
                                        break;
                                    }
                                }
                            }

                            xmlPair.PairStateTypeInSession = stateBefore;
                            // Stops at the first opening that produced Unjoin, so the result holds
                            // at most one entry.
                            if (changes.Any(x => x == ElementChangeType.Unjoin))
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                { }
            }
            // Runs even when the block above threw, because exceptions there are caught and the
            // analysis simply ends with what it has collected.
            _coCore.DocH.CommitSubTransaction(true);
            if (cont)
            {
                _coCore.DocH.CommitTransaction(true);
            }
            // Gives the caller back a transaction under its original name, since its first one was
            // committed above.
            if (hasTransaction)
            {
                _coCore.DocH.StartTransaction(transactionName);
            }
            return changes;
        }
    }
}
