/*
 * Detects changes in the MEP system data of cutting elements by comparing the classification,
 * system name, system type name and service type stored on each one with the values read from its
 * element now. For a joined pair it walks the sub-pairs, and for a combined cutting element it
 * recurses into the child elements; in both cases it stops at the first one that shows any
 * difference. Elements from linked documents are never compared. Exceptions give whatever was
 * collected so far, or an empty list.
 */
using EvmeVik.ElementUtils.Mep.MepSystemExtensions;
using EvmeVik.GeometryAnalyzer.RevitIntersection;
using EvmeVik.MepUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB.Mechanical;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.SystemChanges
{
    public class MepCurveSystemChangeProvider : IChangesProvider,
                                                IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
    {
        private CoBimCoreManager _docH;

        public MepCurveSystemChangeProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public List<ElementChangeType> Provide(ElementPair item)
        {
            List<ElementChangeType> changeTypes = new List<ElementChangeType>();
            try
            {
                // A joined pair is judged by its sub-pairs' cutting elements, and the pair's own
                // cutting element is not checked. The first sub-pair with differences supplies the
                // whole result.
                if (item.IsJoined)
                {
                    foreach (var subPair in item.SubElementPairs)
                    {
                        changeTypes.AddRange(CompareCurrentMepSystemInfo(subPair.CuttingElement));
                        if (changeTypes.Any())
                        {
                            return changeTypes;
                        }
                    }
                }
                else
                {
                    changeTypes = CompareCurrentMepSystemInfo(item.CuttingElement);
                }
            }
            catch { }

            return changeTypes;
        }

        /// <summary>
        /// Returns every mismatch found on the first element with differences, which can be up to
        /// four entries for one element.
        /// </summary>
        private List<ElementChangeType> CompareCurrentMepSystemInfo(CuttingElement ce)
        {
            List<ElementChangeType> changeTypes = new List<ElementChangeType>();
            try
            {
                // Recurses into the children of a combined element. If none of them differ, the
                // combined element itself is still compared below.
                var combinedCuttingElement = ce as CombinedCuttingElement;
                if (combinedCuttingElement != null && !CollectionUtils.IsNullOrEmptyIList(combinedCuttingElement.CuttingElements))
                {
                    foreach (var cuttingElement in combinedCuttingElement.CuttingElements)
                    {
                        changeTypes.AddRange(CompareCurrentMepSystemInfo(cuttingElement));
                        if (changeTypes.Any())
                        {
                            return changeTypes;
                        }
                    }
                }

                // Compared only when an element exists and it is not from a linked document
                // (LinkDocInst is null).
                if (ce.oElement != null && ce.DocInfo.LinkDocInst == null)
                {
                    // The four properties are checked independently, so one element can produce
                    // several change types at once.
                    if (ce.SystemClassification != MepSystemUtils.GetSystemClassification(ce.oElement))
                    {
                        changeTypes.Add(ElementChangeType.ChangedSystemClassification);
                    }
                    if (ce.SystemName != MepSystemUtils.GetSystemName(ce.oElement))
                    {
                        changeTypes.Add(ElementChangeType.ChangedSystemName);
                    }
                    if (ce.SystemTypeName != MepSystemUtils.GetSystemTypeName(ce.oElement))
                    {
                        changeTypes.Add(ElementChangeType.ChangedSystemType);
                    }
                    if (ce.ServiceType != MepSystemUtils.GetServiceType(ce.oElement))
                    {
                        changeTypes.Add(ElementChangeType.ChangedServiceType);
                    }
                }
            }
            catch (Exception)
            { }

            return changeTypes;
        }
    }
}
