/*
 * Compares the location curve the cutting element has now with the line stored for it, and reports
 * CuttingElementChangedPosition when they no longer match. LocationCurveProvider supplies the
 * current curve, and TransformPairLcFunc brings it into the pair's coordinates before the
 * comparison. Joined openings write a verdict into each sub-pair's PairStateType and return Unjoin
 * when any sub-pair moved; combined cutting elements are checked member by member. Exceptions and
 * a missing current curve count as no change.
 */
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Families;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.PositionChanges
{
    public class MepCurvePositionChangeProvider : IChangesProvider, IChangesProviderGeneric<ElementPair,List<ElementChangeType>>
    {
        private CoBimCoreManager _coCore;

        public MepCurvePositionChangeProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }

        public List<ElementChangeType> Provide(ElementPair item)
        {
            List<ElementChangeType> res = new List<ElementChangeType>();
            try
            {
                ElementChangeType state = CheckMepCurveIntersections(item);
                if (state != ElementChangeType.None)
                {
                    res.Add(state);
                }
            }
            catch { }
            return res;
        }
           
        private ElementChangeType CheckMepCurveIntersections(ElementPair item)
        {
            ElementChangeType state = ElementChangeType.None;
            try
            {
                if (item.IsJoined)
                {
                    foreach (ElementPair pair in item.SubElementPairs)
                    {
                        // Each checked sub-pair's PairStateType is overwritten, possibly back to
                        // None; sub-pairs already marked Delete, for example by
                        // MepCurveIntersectionCheckChangeProvider, keep that mark.
                        if (pair != null && pair.PairStateType != ElementChangeType.Delete)
                        {
                            pair.PairStateType = CompareCuttingElemntLocationLineIntersectionToCurrentLocationLineIntersection(pair, pair.CuttingElement);
                        }
                    }
                    if (item.SubElementPairs.Any(x => x.PairStateType == ElementChangeType.CuttingElementChangedPosition))
                    {
                        return ElementChangeType.Unjoin;
                    }
                }
                else
                {
                    return CompareCuttingElemntLocationLineIntersectionToCurrentLocationLineIntersection(item, item.CuttingElement);
                }
            }
            catch { }
            return state;
        }

        private ElementChangeType CompareCuttingElemntLocationLineIntersectionToCurrentLocationLineIntersection(ElementPair elementPair, CuttingElement ce)
        {
            ElementChangeType state = ElementChangeType.None;
            try
            {
                if (ce != null)
                {
                    // A combined cutting element counts as changed if any member changed; the
                    // first non-None member result is returned and the remaining members are not
                    // checked. Every member is checked against the same pair.
                    if(ce is CombinedCuttingElement combinedCuttingElement)
                    {
                        foreach (CuttingElement subCe in combinedCuttingElement.CuttingElements)
                        {
                            ElementChangeType subCeState = CompareCuttingElemntLocationLineIntersectionToCurrentLocationLineIntersection(elementPair, subCe);
                            if (subCeState != ElementChangeType.None)
                            {
                                state = subCeState;
                                return state;
                            }
                        }
                        return state;
                    }

                    Curve potentialCurve = _coCore.BimParser.LocationCurveProvider.Provide(new Providers.ElementPairAndCuttingElement(elementPair, ce));

                    if (potentialCurve != null)
                    {
                        potentialCurve = _coCore.BimParser.TransformPairLcFunc.Invoke(elementPair,potentialCurve);
                        // For a host outside a linked instance, the line stored in host
                        // coordinates is tried first; if it does not match, the code goes on to
                        // the general location line rather than reporting a change.
                        if (elementPair.HostElement.DocInfo?.LinkDocInst == null && ce.LocationLineInHost != null)
                        {
                            Curve elementLocationLineInHost = ce.LocationLineInHost.GetGeometryLine();
                            if (potentialCurve != null && elementLocationLineInHost != null && elementLocationLineInHost.IsCurvesEqualAnyDirection(potentialCurve, 0.0001))
                            {
                                return state;
                            }
                            // MakeUnbound changes the curve it is called on, so a clone keeps
                            // potentialCurve bounded for the later checks; the unbound copy lets
                            // IsOnCurve test against the curve's full line instead of stopping at
                            // its endpoints.
                            var checkCurveUnbound = potentialCurve.Clone();
                            checkCurveUnbound.MakeUnbound();
                            if (elementLocationLineInHost.IsOnCurve(checkCurveUnbound, 0.001))
                            {
                                return state;
                            }
                        }
                        Curve elementLocationLine = ce.LocationLine.GetGeometryLine();
                        // Fitting cutting elements are compared through LocationLineFitting
                        // instead of LocationLine.
                        if (GlobalParametersOpenings.IsFittingCuttingElement(ce.oElement))
                        {
                            elementLocationLine = ce.LocationLineFitting.GetGeometryLine();
                        }

                        // There are two ways to count as unchanged: the curves are equal in either
                        // direction within 0.0001, or the stored line passes IsOnCurve against the
                        // unbound new curve within 0.001.
                        if (potentialCurve != null && elementLocationLine != null && elementLocationLine.IsCurvesEqualAnyDirection(potentialCurve, 0.0001))
                        {
                            return state;
                        }
                        var checkCurveUnbound1 = potentialCurve.Clone();
                        checkCurveUnbound1.MakeUnbound();
                        if (elementLocationLine.IsOnCurve(checkCurveUnbound1, 0.001))
                        {
                            return state;
                        }
                        // Only reached when every comparison above failed.
                        return ElementChangeType.CuttingElementChangedPosition;
                    }
                }
            }
            catch { }
            return state;
        }
    }
}
