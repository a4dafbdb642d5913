/*
 * Finds the curve that stands for a cutting element's centre line and picks its source by element
 * kind. IFC elements build a line from their location points, fittings get a substitute curve, and
 * other elements use their own location curve. Any exception gives null.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers
{
    using Autodesk.Revit.DB;
    using BimCore.Models.BimElementInformation;
    using Common.Models.XyzModels;
    using Common.ValueProviders.Interfaces;
    using Contracts;
    using Enums;
    using CutOpeningPro.Models.CuttingElements;
    using CutOpeningPro.Models.Pair;
    using Revit.CutOpeningPro.Models.Pair;
    using MepUtils;
    using System;

    /// <summary>
    /// Центральная кривая элемента
    /// </summary>
    public class LocationCurveProvider : ILocationCurveProvider
    {
        private CoBimCoreManager _coCore;

        public LocationCurveProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }
        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public Curve Provide(ElementPairAndCuttingElement item)
        {
            Curve res = null;
            try
            {
                // IFC data on the cutting element is tried first; the cached insert-element data
                // is queried only when those points give no line.
                if (item.Ce.IsIFCElement)
                {
                    res = item.Ce.IFCElementData.LocationPoints.ToLinePositiveZ();
                    if(res is null)
                    {
                        var ifcCe = _coCore.BimParser.IfcInsertElementDataCachedProvider.Provide(item);
                        if(ifcCe is not null)
                        {
                            res = ifcCe.LocationPoints.ToLinePositiveZ();
                        }
                    }
                }
                else if (GlobalParametersOpenings.IsFittingCuttingElement(item.Ce.oElement))
                {
                    // The geometry information is looked up by link document instance and element;
                    // without it the curve is rebuilt from the family instance's hand orientation
                    // and location point.
                    var fgInfo = _coCore.BimParser.FittingGeometryInformationProvider.Provide(new BimCore.Models.BimElement.ElementAndDocInstance()
                    {
                        DocInst = item.Ce.DocInfo.LinkDocInst,
                        E = item.Ce.oElement
                    });
                    if (fgInfo is not null)
                    {
                        res = fgInfo.DummyLocationCurve;
                    }
                    else
                    {
                        res = FittingUtils.GetFittingDummyLocationCurveByHandOrientationAndLocationPoint(item.Ce.oElement as FamilyInstance);
                    }
                }
                else
                {
                    res = CutDocumentManager.GetLocationCurveCurve(item.Ce.oElement);
                }
            }
            catch (Exception)
            {
            }
            return res;
        }
    }
}
