/*
 * Reports ChangePosition when an opening's location point has moved away from the point recorded
 * at insertion. A point that still lies on the cutting element's location line, or that matches
 * the recorded point once mapped into the main document, does not count as moved. Exceptions yield
 * an empty list.
 */
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Families;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.PositionChanges
{
    public class PositionChangeProvider : IChangesProvider, IChangesProviderGeneric<ElementPair,List<ElementChangeType>>
    {
        private CoBimCoreManager _coCore;

        public PositionChangeProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }

        public List<ElementChangeType> Provide(ElementPair item)
        {
            List<ElementChangeType> res = new List<ElementChangeType>();
            try
            {
                XYZ pointFromOpening = item.oElement.GetLocationPointPoint();
                Curve ce = item.CuttingElement.LocationLine.GetGeometryLine();
                bool changed = false;

                // Both conditions must hold: a point that differs from the recorded one but still
                // lies on the cutting element's curve is accepted.
                if (!pointFromOpening.IsTwoPointsEqualByDoubleComparison(item.InsertedPoint.GetXYZ(), 0.0001)
                    && !ce.IsPointOnCurve(pointFromOpening)) //inserted point different and not on the cutting element's curve - change point
                {
                    changed = true;
                }
                if (changed) //validate cutting element in other document
                {
                    try
                    {
                        if (item.HostElement?.DocInfo != null)
                        {
                            // The recorded point may be in the host document's coordinates. For
                            // example, if OfPointInMainDocument maps it to (10,0,0) and the
                            // opening sits at (10,0,0), the change is dropped. If this mapping
                            // throws, the change stands.
                            XYZ pointInMain = item.HostElement.DocInfo.OfPointInMainDocument(item.InsertedPoint.GetXYZ());
                            if (pointFromOpening.IsTwoPointsEqualByDoubleComparison(pointInMain, 0.0001))
                            {
                                changed = false;
                            }
                        }
                    }
                    catch { }
                }
                if (changed)
                {
                    res.Add(ElementChangeType.ChangePosition);
                }
            }
            catch { }
            return res;
        }
    }
}
