/*
 * Merges interference pairs so that a fitting and the connected MEP elements cutting the same host
 * become one combined pair. CombineMepElements groups the pairs by host, then by source file and
 * link instance. It hands each group to CombinePairs. CombinePairs uses
 * CollectConnectedElementsFromAvailable to find which pairs in the group are connected, and joins
 * them into bundles through chains of connections. GenerateBundleElementPair turns each bundle of
 * two or more into one pair whose cutting element holds all members and takes its descriptive
 * properties from the fitting. Any exception makes the affected step return its input unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using EvmeVik.MepUtils;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.MepElementCombiner
{
   

    public class MepCurvesAndFittingsCombiner
    {
        CoBimCoreManager _docH;

        public MepCurvesAndFittingsCombiner(CoBimCoreManager docH)
        {
            _docH = docH;
        }


        /// <summary>
        /// Returns the same input list when it is null or empty, when no host has more than one
        /// pair, or when an exception is thrown. Otherwise it returns a new list built from the
        /// per-group results.
        /// </summary>
        public List<ElementPair> CombineMepElements(List<ElementPair> parsingResultValidPairs)
        {

            try
            {
                if (!CollectionUtils.IsNullOrEmptyIList(parsingResultValidPairs))
                {
                    // GroupBy uses the host element's default equality, so pairs only share a
                    // group when their HostElement values compare equal.
                    var hostGroups = parsingResultValidPairs.GroupBy(x => x.HostElement);

                    // A merge needs at least two pairs on one host, so when every host has a
                    // single pair the original list is returned untouched.
                    if (hostGroups.Any(x=>x.Count()>1))
                    {
                        List<ElementPair> newElementPairs = new List<ElementPair>();
                        foreach (var hGroup in hostGroups)
                        {
                            // The key joins file name and link instance GUID with a dash. Elements
                            // from different files, or from different instances of the same link,
                            // are therefore never bundled together.
                            var subHostGroups = hGroup.ToList().GroupBy(x =>
                                                      x.CuttingElement.RvtFileNameWithoutExtension + "-" +
                                                      x.CuttingElement.LinkedDocInstancesGUID);

                            foreach (var chanelGroup in subHostGroups)
                            {
                                // CombinePairs returns its input when nothing merges, so unmerged
                                // pairs still reach the new list.
                                var bundle = CombinePairs(chanelGroup.ToList());

                                if (bundle != null)
                                {
                                    newElementPairs.AddRange(bundle);
                                }
                            }
                                                    
                        }

                        return newElementPairs;
                    }
                }
            }
            catch
            {
            }
            return parsingResultValidPairs;
        }

        /// <summary>
        /// Works only when the group has at least two pairs and at least one cutting element is a
        /// fitting. In every other case, including errors, the same list comes back.
        /// </summary>
        private List<ElementPair> CombinePairs(List<ElementPair> pairs)
        {


            try
            {
                if (pairs.Count > 1)
                {
                    if (pairs.Any(x => x.CuttingElement.oElement.IsFittingCuttingElement()))
                    {
                        var pairsWithConnectedElements =
                            new List<ElementPairWithConnectedCuttingElements>();

                        // Connections are looked up only among the pairs of this group, so an
                        // element connected to something outside the group adds nothing.
                        pairs.ForEach(p =>
                            pairsWithConnectedElements.Add(
                                new ElementPairWithConnectedCuttingElements(p,
                                CollectConnectedElementsFromAvailable(p, pairs))
                            ));

                        List<List<ElementPair>> resultBundles = new List<List<ElementPair>>();
                        List<ElementPair> includedFitPairs = new List<ElementPair>();

                        // Builds connected components. Each pair not yet used seeds a bundle
                        // containing itself and its directly connected pairs. The inner loop then
                        // absorbs any unused pair whose own GUID or connected GUIDs overlap the
                        // bundle's GUIDs.
                        for (int i = 0; i < pairsWithConnectedElements.Count; i++)
                        {
                            if (!includedFitPairs.Any(p => p.PairGuid == pairsWithConnectedElements[i].Pair.PairGuid))
                            {
                                var pair = pairsWithConnectedElements[i];
                                includedFitPairs.Add(pair.Pair);

                                var elementPairs = new List<ElementPair>();
                                elementPairs.Add(pair.Pair);

                                elementPairs.AddRange(pair.Connected);

                                var pairGuids = elementPairs.Select(x => x.PairGuid).ToList();

                                for (int j = 0; j < pairsWithConnectedElements.Count; j++)
                                {
                                    if (i != j && !includedFitPairs.Any(p => p.PairGuid == pairsWithConnectedElements[j].Pair.PairGuid))
                                    {
                                        var pairSub = pairsWithConnectedElements[j];
                                        var pairSubGuids = new List<string>() { pairSub.Pair.PairGuid };
                                        pairSubGuids.AddRange(pairSub.Connected.Select(c => c.PairGuid).ToList());

                                        if (pairGuids.Any(guid =>
                                                pairSubGuids.Any(guidSub => guid == guidSub)))
                                        {
                                            includedFitPairs.Add(pairSub.Pair);

                                            // A pair already in the bundle as a direct connection
                                            // is marked as used but not added a second time.
                                            if (!pairGuids.Any(guid => guid == pairSub.Pair.PairGuid))
                                            {
                                                pairGuids.Add(pairSub.Pair.PairGuid);
                                                elementPairs.Add(pairSub.Pair);
                                            }

                                            // Setting j to -1 restarts the scan at index 0,
                                            // because a newly absorbed GUID can link pairs that
                                            // were already passed. For example, if A connects to B
                                            // and C connects only to B, a scan that starts at C
                                            // before B has joined will only pick up C on the
                                            // restart.
                                            j = -1;
                                        }
                                    }
                                }

                                resultBundles.Add(elementPairs);
                            }
                        }


                        // When every bundle has one member, nothing was combined and the input
                        // list is returned.
                        if (resultBundles.Any(bundle => bundle.Count > 1))
                        {

                            List<ElementPair> newPairs = new List<ElementPair>();

                            foreach (var bundle in resultBundles)
                            {
                                if (bundle.Count > 1)
                                {
                                    // A bundle whose combined pair cannot be built returns null
                                    // and is left out of the result entirely.
                                    var pair = GenerateBundleElementPair(bundle);

                                    if (pair != null)
                                        newPairs.Add(pair);

                                }
                                else
                                    newPairs.Add(bundle[0]);
                            }

                            return newPairs;
                        }
                    }
                }

            }
            catch (Exception e)
            {
            }
            return pairs;
        }

        /// <summary>
        /// Returns the pairs from the available list whose cutting element's UniqueId matches an
        /// element connected to this pair's cutting element. If there are no connections or an
        /// exception is thrown, the result is an empty list.
        /// </summary>
        private List<ElementPair> CollectConnectedElementsFromAvailable(ElementPair pair,
            List<ElementPair> availableElements)
        {
            List<ElementPair> res = new List<ElementPair>();


            try
            {
                var connectedElements = pair.CuttingElement.oElement.GetConnectedElements();

                if (!CollectionUtils.IsNullOrEmptyIList(connectedElements))
                {
                    res = availableElements.FindAll(
                        x => connectedElements.Any(c => c.UniqueId == x.CuttingElement.oElement.UniqueId));
                }

            }
            catch (Exception e)
            {

            }

            return res;
        }

        /// <summary>
        /// Uses the first fitting pair in the bundle as the source of host and element properties,
        /// while the combined element keeps every member's cutting element. If the bundle holds no
        /// fitting, pairFit is null and the resulting exception makes the method return null.
        /// </summary>
        private ElementPair GenerateBundleElementPair(List<ElementPair> bundle)
        {
            ElementPair newPair = null;

            try
            {
                var pairFit = bundle.Find(x => x.CuttingElement.oElement.IsFittingCuttingElement());
                newPair = new ElementPair();

                newPair.HostElement = pairFit.HostElement;
                                    
                var bundleElement = new CombinedCuttingElement(bundle.Select(x=>x.CuttingElement).ToList());
                bundleElement.oElement = pairFit.CuttingElement.oElement;
                bundleElement.DocInfo = pairFit.CuttingElement.DocInfo;
                bundleElement.RvtFileName = pairFit.CuttingElement.RvtFileName;
                bundleElement.LinkedDocInstancesGUID = pairFit.CuttingElement.LinkedDocInstancesGUID;

                bundleElement.CutCategoryName = pairFit.CuttingElement.CutCategoryName;
                bundleElement.Category = pairFit.CuttingElement.Category;
                bundleElement.ElementCategory = pairFit.CuttingElement.ElementCategory;
                bundleElement.SystemClassification = pairFit.CuttingElement.SystemClassification;
                bundleElement.SystemTypeName = pairFit.CuttingElement.SystemTypeName;
                bundleElement.SystemTypeUID = pairFit.CuttingElement.SystemTypeUID;
                bundleElement.SystemName = pairFit.CuttingElement.SystemName;
                bundleElement.ServiceType = pairFit.CuttingElement.ServiceType;
                bundleElement.InsulationThickness = pairFit.CuttingElement.InsulationThickness;

                newPair.CuttingElement = bundleElement;

            }
            catch (Exception e)
            {
                newPair = null;
            }

            return newPair;
        }
        
    }

    /// <summary>
    /// Holds a pair together with the pairs in its group whose cutting elements are connected to
    /// it; CombinePairs uses it to build bundles.
    /// </summary>
    public class ElementPairWithConnectedCuttingElements
    {
        public ElementPair Pair { get; private set; }
        public List<ElementPair> Connected { get; set; }

        public ElementPairWithConnectedCuttingElements(ElementPair pair, List<ElementPair> connected)
        {
            this.Pair = pair;
            this.Connected = connected;
        }
    }



}
