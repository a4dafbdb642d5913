/*
 * Decides whether an opening's cutting element still passes through its host, using
 * DimAndShapeForRevisionProvider to recompute the insertion data. When no insertion data or no
 * insertion point can be computed, the opening is marked Delete, unless the cutting element's
 * curve still crosses the opening's bounding box. In that case, and whenever an insertion point
 * exists, the verdict is delegated to MepCurvePositionChangeProvider. For joined openings each
 * sub-pair gets its own verdict, and the joined opening is reported for Unjoin if any sub-pair
 * ends up as Delete.
 */
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Families;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.PositionChanges
{
    public class MepCurveIntersectionCheckChangeProvider : IChangesProvider, IChangesProviderGeneric<ElementPair,List<ElementChangeType>>
    {
        private CoBimCoreManager _coCore;
        private MepCurvePositionChangeProvider _mepCurvePositionChangeProvider;

        public MepCurveIntersectionCheckChangeProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
            _mepCurvePositionChangeProvider = new MepCurvePositionChangeProvider(coCore);
        }

        public List<ElementChangeType> Provide(ElementPair item)
        {
            List<ElementChangeType> res = new List<ElementChangeType>();
            try
            {
                List<ElementChangeType> states = CheckMepCurveIntersections(item);
                if (!CollectionUtils.IsNullOrEmptyIList(states))
                {
                    res.AddRange(states);
                }
            }
            catch { }
            return res;
        }

        private List<ElementChangeType> CheckMepCurveIntersections(ElementPair item)
        {
            List<ElementChangeType> res = new List<ElementChangeType>();
            try
            {
                if (item.IsJoined)
                {
                    foreach (ElementPair pair in item.SubElementPairs)
                    {
                        // Sub-pairs already marked Delete are skipped, and only the first state
                        // found is written into PairStateType; that field is shared with
                        // MepCurvePositionChangeProvider, which also skips pairs marked Delete.
                        if (pair != null && pair.PairStateType != ElementChangeType.Delete)
                        {
                            List<ElementChangeType> stateType = CheckCuttingElemntLocationLineIntersection(pair,item);
                            if (!CollectionUtils.IsNullOrEmptyIList(stateType))
                            {
                                pair.PairStateType = stateType[0];
                            }
                        }
                    }
                    // Only Delete on a sub-pair leads to a result here; other sub-pair states stay
                    // on the sub-pairs, and the joined opening's own list stays empty.
                    if (item.SubElementPairs.Any(x=>x.PairStateType == ElementChangeType.Delete))
                    {
                        res.Add(ElementChangeType.Unjoin);
                    }
                }
                else
                {
                    return CheckCuttingElemntLocationLineIntersection(item,null);
                }
            }
            catch 
            {
            }
            return res;
        }

        private List<ElementChangeType> CheckCuttingElemntLocationLineIntersection(ElementPair item, ElementPair parent)
        {
            var res = new List<ElementChangeType>();
            try
            {
                // Without both a cutting element and a host element the list stays empty, which
                // reads as no change.
                if (item.CuttingElement?.oElement != null)
                {
                    if (item.HostElement?.oElement != null)
                    {
                        DimensionAndShapeRevisionResult dimAndShape = _coCore.BimParser.DimAndShapeForRevisionProvider.Provide(item);
                        if (dimAndShape != null)
                        {
                            // No insertion point means the recalculation found no placement. The
                            // opening's bounding box, taken from this pair or else from the joined
                            // parent, is turned into a solid and intersected with the cutting
                            // element's LC curve; any segment means the curve still runs through
                            // the opening.
                            if (dimAndShape.InsertionData != null && dimAndShape.InsertionData.InsertionPoint == null)
                            {
                                BoundingBoxXYZ bb = (item.oElement ?? parent?.oElement).GetBoundingBox();
                                if (bb != null)
                                {
                                    Solid hostSolid = bb.GetBoundingBoxAsSolid();
                                    if (hostSolid != null)
                                    {
                                        SolidCurveIntersection intersection = hostSolid.IntersectWithCurve(dimAndShape.Pair.CuttingElement.LC, new SolidCurveIntersectionOptions());
                                        if (intersection != null)
                                        {
                                            if (intersection.ToList()?.Count > 0)
                                            {
                                                return _mepCurvePositionChangeProvider.Provide(item);
                                            }
                                        }
                                        hostSolid.Dispose();
                                    }
                                }
                            }

                            // Reached when the box test found no crossing or was skipped: a
                            // missing insertion point or missing insertion data marks Delete,
                            // while a found point hands over to the position check.
                            if (dimAndShape.InsertionData != null)
                            {
                                if (dimAndShape.InsertionData.InsertionPoint == null)
                                {
                                    res.Add(ElementChangeType.Delete);
                                }
                                else
                                {
                                    res = _mepCurvePositionChangeProvider.Provide(item);
                                }
                            }
                            else
                            {
                                res.Add(ElementChangeType.Delete);
                            }
                        }
                        else
                        {
                            res.Add(ElementChangeType.Delete);
                        }
                    }
                }
            }
            catch 
            {
            }
            return res;
        }
    }
}
