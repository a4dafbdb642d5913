/*
 * Completes an element pair with the geometry later steps need, choosing a path by the kind of
 * cutting element. The host is checked first, and unsupported hosts are marked excluded and
 * returned unfilled. IFC elements get their data from the IFC cache and then take the MEP curve
 * path; combined elements get combined geometry plus per-part location lines; fittings get fitting
 * geometry; anything else takes the MEP curve path, which fills shape, dimensions, width and
 * height vectors and the location line in the pair's coordinate system. Finally the cutting
 * element's type is classified.
 */
using EvmeVik.BimCore;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.FittingsInfoProviders;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Models.Pair.BuisnessLogic;
using EvmeVik.Revit.Extentions.InsertElements;
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Curve = Autodesk.Revit.DB.Curve;
using ElementPair = EvmeVik.Revit.CutOpeningPro.Models.Pair.ElementPair;
using MepCurveWHVectors = EvmeVik.Revit.Extentions.InsertElements.InsertElements.MepCurveWHVectors;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.ElementUtils.StorageClasses;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing
{
    public class PairInfoFillerProvider : IPairInfoFillerProvider
    {
        /// <summary>
        /// Source of the cached providers and transform functions every fill step uses.
        /// </summary>
        private CoBimCoreManager _coCore;

        public PairInfoFillerProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }

        /// <summary>
        /// Returns early, leaving CuttingElement.Type unset, when the host is rejected or the IFC
        /// data fill reports failure.
        /// </summary>
        public ElementPair Provide(ElementPair pair)
        {

            if (!IsValidHost(pair))
            {
                return pair;
            }

            // The IFC check comes before the combined and fitting checks, so an IFC element takes
            // the IFC path whatever its category.
            if (pair.CuttingElement.IsIFCElement)
            {
                if (_coCore.BimParser.IfcInsertElementDataCachedProvider.FillIfcElementData(new ElementPairAndCuttingElement(pair, pair.CuttingElement))==false)
                {
                    return pair;
                }
                pair = FillElementPairForMepCurve(pair);
            }
            else if(pair.CuttingElement is CombinedCuttingElement)
            {
                // Combined geometry is filled before the per-part location lines, which the next
                // call adds.
                pair = _coCore.BimParser.CombinedCuttingGeometryProvider.FillCombiedCuttingElementsInfo(pair);
                pair = FillLocationsForCombinedCuttingElement(pair);
            }
            else if (GlobalParametersOpenings.IsFittingCuttingElement(pair.CuttingElement.oElement))
            {
                pair = _coCore.BimParser.FittingGeometryInformationProvider.FillFittingElementsInfo(pair);
            }
            else
            {
                pair = FillElementPairForMepCurve(pair);
            }
            // Runs for every path that reaches here, including MEP curve fills that stopped early
            // on an unsupported curve or missing vectors.
            pair.CuttingElement.Type = DefineCuttingElementType(pair.CuttingElement);

            return pair;
        }

        /// <summary>
        /// Gives each part of a combined element its own location line, transformed into the pair's
        /// coordinate system. Fitting parts use the fitting geometry's dummy location curve and
        /// also store it as LocationLineFitting, along with the fitting info, dimensions and
        /// insertion point; other parts use their location curve. A part with no fitting info or
        /// curve is left unchanged. Any exception is swallowed, so parts processed so far stay
        /// filled and the rest do not.
        /// </summary>
        private ElementPair FillLocationsForCombinedCuttingElement(ElementPair pair)
        {
            try
            {
                CombinedCuttingElement cuttingElement = pair.CuttingElement as CombinedCuttingElement;

                foreach(var ce in cuttingElement.CuttingElements)
                {
                    if(GlobalParametersOpenings.IsFittingCuttingElement( ce.oElement))
                    {
                        FittingGeometryInfo fitInfo = _coCore.BimParser.FittingGeometryInformationProvider.Provide(
                            new BimCore.Models.BimElement.ElementAndDocInstance() {
                                DocInst = pair.CuttingElement.DocInfo.LinkDocInst,
                                E = ce.oElement 
                            });
                        if(fitInfo != null)
                        {
                            ce.FittingGeometryInfo = fitInfo;
                            ce.FittingDimentions = fitInfo.SolidDimensions;
                            ce.FittingLp = new XYZPoint(fitInfo.LP);
                            Curve curve = _coCore.BimParser.TransformPairLcFunc.Invoke(pair, fitInfo.DummyLocationCurve);                            
                            ce.LocationLine = new LinePoints(CurveUtils.GetEndPoint(curve, 0), CurveUtils.GetEndPoint(curve, 1));
                            ce.LocationLineFitting = new LinePoints(CurveUtils.GetEndPoint(curve, 0), CurveUtils.GetEndPoint(curve, 1));
                        }
                    }
                    else
                    {
                        Curve curve = _coCore.BimParser.LocationCurveProvider.Provide(new ElementPairAndCuttingElement(pair, ce));
                        if (curve != null)
                        {
                            curve = _coCore.BimParser.TransformPairLcFunc.Invoke(pair, curve);
                            ce.LocationLine = new LinePoints(CurveUtils.GetEndPoint(curve, 0), CurveUtils.GetEndPoint(curve, 1));
                        }
                    }
                }
                pair.CuttingElement = cuttingElement;
            }
            catch (Exception)
            {
            }
            return pair;
        }

        /// <summary>
        /// Fills in order: insulation thickness, location curve check, shape, dimensions, width and
        /// height vectors, then the transformed location line. An unsupported curve returns the
        /// pair with only insulation filled, and missing vectors return it without vectors or
        /// location line, so later fields may stay unset.
        /// </summary>
        private ElementPair FillElementPairForMepCurve(ElementPair pair)
        {
            ElementPairUtils.FillInsulationThicness(pair, pair.CuttingElement.oElement);
                        
            Curve lc = _coCore.BimParser.LocationCurveProvider.Provide(new ElementPairAndCuttingElement( pair, pair.CuttingElement));
            if (IsValidLocationCurve(lc) == false)
            {
                return pair;
            }

            pair.ElementForm = _coCore.BimParser.ShapeByCuttingElementCachedProvider.Provide(pair);
            // CurrentElementForm starts equal to ElementForm; GetWH branches on the two
            // separately.
            pair.CurrentElementForm = pair.ElementForm;
            // The cast selects the provider's pair-based Provide; the next call measures the
            // cutting element on its own.
            pair.Dimentions = ((IValueProvider<ElementPair, DimensionsInfo>)_coCore.BimParser.DimensionsInfoCachedProvider).Provide(pair);
            pair.CuttingElement.Dimensions = _coCore.BimParser.DimensionsInfoCachedProvider.Provide(pair.CuttingElement);
            MepCurveWHVectors whVectors = _coCore.BimParser.WhVectorsProvider.Provide(pair);
            if(whVectors == null)
            {
                return pair;
            }
            // The raw vectors are kept in WHV, and transformed copies go to WidthVector and
            // HeightVector.
            pair.WHV = whVectors;
            pair.WidthVector = new XYZPoint(_coCore.BimParser.TransformPairVecFunc.Invoke(pair, pair.WHV.WidthVector));
            pair.HeightVector = new XYZPoint(_coCore.BimParser.TransformPairVecFunc.Invoke(pair, pair.WHV.HeigthVector));

            Curve lcTr = _coCore.BimParser.TransformPairLcFunc.Invoke(pair, lc);
            pair.CuttingElement.LocationLine = new LinePoints(CurveUtils.GetEndPoint( lcTr, 0), CurveUtils.GetEndPoint( lcTr, 1));

            return pair;
        }

        /// <summary>
        /// Accepts a Line, or a HermiteSpline with exactly two control points; every other curve
        /// type, and a spline with any other point count, is rejected.
        /// </summary>
        private bool IsValidLocationCurve(Curve lc)
        {
            if (lc is HermiteSpline)
            {
                return (lc as HermiteSpline)?.ControlPoints?.Count == 2;
            }
            else if (lc is Line)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Marks the pair excluded as a side effect when it returns false. Face-based walls are
        /// never supported; in the structural foundation category only floors pass, and any other
        /// element there is rejected. Hosts in any other category pass.
        /// </summary>
        private bool IsValidHost(ElementPair pair)
        {
            if (pair.HostElement.oElement is FaceWall)
            {
                pair.ExcludeCategory = ExcludeCategory.NotSupportedElement;
                pair.ExcludeReason = ExcludeReason.HostIsFaceWall;
                return false;
            }
            else if (pair.HostElement.oElement.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFoundation)
            {
                if (!(pair.HostElement.oElement is Floor))
                {
                    pair.ExcludeCategory = ExcludeCategory.NotSupportedElement;
                    pair.ExcludeReason = ExcludeReason.NotSupportedHost;
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Checks run in a fixed order and the first match wins; an element matching nothing, or an
        /// exception, yields None. IFC elements are classified by category alone. A native combined
        /// element becomes CombinedMepCurveAndFitting only if one of its parts has a fitting
        /// category, and is otherwise None rather than falling through to the later checks.
        /// </summary>
        public CuttingElementType DefineCuttingElementType( CuttingElement ce)
        {
            CuttingElementType result = CuttingElementType.None;
            try
            {
                if (ce.IsIFCElement)
                {
                    if (GlobalParametersOpenings.PredefinedFittingsCuttingCategories.Any(x => x == ce.Category.Id))
                    {
                        result = CuttingElementType.IfcFitting;
                    }
                    else if (GlobalParametersOpenings.PredefinedStructuralFramingCategoriesCutting.Any(x => x == ce.Category.Id))
                    {
                        result = CuttingElementType.IfcStructuralFraming;
                    }
                    else if (GlobalParametersOpenings.PredefinedCuttingMepCurves.Any(x => x == ce.Category.Id))
                    {
                        result = CuttingElementType.IfcMepCurve;
                    }
                }
                else
                {
                    if(ce is CombinedCuttingElement cmb)
                    {
                        if (cmb.CuttingElements.Any(x => GlobalParametersOpenings.IsFittingCuttingElement( x.Category.Id)))
                        {
                            result = CuttingElementType.CombinedMepCurveAndFitting;
                        }
                    }
                    else if (GlobalParametersOpenings.IsFittingCuttingElement( ce.oElement))
                    {
                        result = CuttingElementType.Fitting;
                    }
                    else if (GlobalParametersOpenings.PredefinedStructuralFramingCategoriesCutting.Any(x => x == ce.Category.Id))
                    {
                        result = CuttingElementType.StructuralFraming;
                    }
                    else if (GlobalParametersOpenings.PredefinedCuttingMepCurves.Any(x => x == ce.Category.Id))
                    {
                        result = CuttingElementType.MepCurve;
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
