/*
 * Works out the cross-section dimensions of a cutting element. IFC elements are sized from their
 * stored insert data, with their category choosing the dimensions source. Native elements are
 * sized by kind: structural framing from beam H and B with a solid-based fallback, fittings from
 * the fitting geometry provider, and other MEP curves from diameters or from width, height and
 * wall-thickness parameters. Exceptions are swallowed and null is returned when no size can be
 * found.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers.DimensionsInfoProviders
{
    using Autodesk.Revit.DB.Electrical;
    using Autodesk.Revit.DB.Fabrication;

    using EvmeVik.BimCore;
    using EvmeVik.BimCore.Models.BimElement;
    using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
    using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
    using Autodesk.Revit.DB;
    using EvmeVik.ElementUtils;
    using System;
    using System.Linq;
    using EvmeVik.MepUtils;
    using EvmeVik.Revit.Extentions.Common.StorageClasses;
    using EvmeVik.Geometry;
    using EvmeVik.Utilities.Extensions;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.FittingsInfoProviders;

    /// <summary>
    /// DimensionsInfoProvider
    /// </summary>
    public class DimensionsInfoProvider
    {
        private CoBimCoreManager _coCore;

        /// <summary>
        /// Initializes a new instance of the <see cref="DimensionsInfoProvider"/> class.
        /// </summary>
        /// <param name="coCore">coCore.</param>
        public DimensionsInfoProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }

        /// <summary>
        /// Provide.
        /// </summary>
        /// <param name="ce">CuttingElement.</param>
        /// <returns>DimensionsInfo.</returns>
        public DimensionsInfo Provide(CuttingElement ce)
        {
            // Unlike GetDimmensions, this does no null check on the element and sends IFC elements
            // straight to the insert data.
            if (!ce.IsIFCElement)
            {
                return GetDimmensions(ce);
            }

            return InitDimentions(ce.IFCElementData);
        }

        /// <summary>
        /// InitDimentions.
        /// </summary>
        /// <param name="insertElementData">insertElementData.</param>
        /// <returns>DimensionsInfo.</returns>
        public DimensionsInfo InitDimentions(InsertElementData insertElementData)
        {
            try
            {
                // A circular IFC element takes Dimention0 as height and Dimention1 as width; a
                // rectangular one takes them the other way round.
                var ds = DefineDimensionsSourceForIfcByCategory(insertElementData);
                if (insertElementData.Shape == Shape.Circle) /// Круглый ифц.
                {
                    return new DimensionsInfo((double)insertElementData.Dimention0, (double)insertElementData.Dimention1, 0, ds);
                }
                else /// Прямоугольный ифц.
                {
                    return new DimensionsInfo((double)insertElementData.Dimention1, (double)insertElementData.Dimention0, 0, ds);
                }
            }
            catch
            {
            }

            return null;
        }

        private DimensionsSource DefineDimensionsSourceForIfcByCategory(InsertElementData insertElementData)
        {
            // Falls back to IfcMepCurve when the category is in neither list or the check throws;
            // the fitting categories are checked first, so a category in both lists counts as a
            // fitting.
            var ds = DimensionsSource.IfcMepCurve;
            try
            {
                if (GlobalParametersOpenings.PredefinedFittingsCuttingCategories.Any(c => c == (int)insertElementData.Category))
                {
                    ds = DimensionsSource.IfcFitting;
                }
                else if (GlobalParametersOpenings.PredefinedStructuralFramingCategoriesCutting.Any(c => c == (int)insertElementData.Category))
                {
                    ds = DimensionsSource.IfcStructuralFraming;
                }
            }
            catch
            {
            }

            return ds;
        }

        /// <summary>
        /// GetDimmensions.
        /// </summary>
        /// <param name="cuttingElement">cuttingElement</param>
        /// <returns>DimensionsInfo</returns>
        public DimensionsInfo GetDimmensions(CuttingElement cuttingElement)
        {
            DimensionsInfo result = null;
            try
            {
                if (cuttingElement != null)
                {
                    if (cuttingElement.oElement != null)
                    {
                        if (!cuttingElement.IsIFCElement)
                        {
                            double? hext = null;
                            double? bext = null;
                            double? thickness = null;
                            if (cuttingElement.oElement.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming)
                            {
                                hext = BeamUtils.GetH(cuttingElement.oElement);
                                bext = BeamUtils.GetB(cuttingElement.oElement);

                                // A missing value reads as 0 here, so the solid is measured if
                                // either H or B is missing or zero. The solid's values replace
                                // both only when both are non-zero; otherwise the original values
                                // are kept, even if null.
                                if (hext.GetValueOrDefault().IsDoubleEqual(0) || bext.GetValueOrDefault().IsDoubleEqual(0))
                                {
                                    double w = 0;
                                    double h = 0;
                                    BeamUtils.GetBeamWHbySolid(cuttingElement.oElement, ref w, ref h);
                                    if (!w.IsDoubleEqual(0) && !h.IsDoubleEqual(0))
                                    {
                                        hext = h;
                                        bext = w;
                                    }
                                }

                                result = new DimensionsInfo(hext, bext, 0, DimensionsSource.StructuralFraming);
                            }
                            else if (GlobalParametersOpenings.IsFittingCuttingElement(cuttingElement.oElement))
                            {
                                result = IntiDimensionsForFitting(cuttingElement);
                            }
                            else
                            {
                                // Pipe curves read the fabrication width and height parameters as
                                // outer size and wall, falling back to the outer diameter when the
                                // width is absent; other curves use the outer diameter, which
                                // has no value for rectangular ducts and trays.
                                if (cuttingElement.oElement.Category.Id.IntegerValue == (int)BuiltInCategory.OST_PipeCurves)
                                {
                                    hext = ParameterUtilsAc.GetParameterValue(cuttingElement.oElement, BuiltInParameter.FABRICATION_PART_WIDTH) as double?;
                                    thickness = ParameterUtilsAc.GetParameterValue(cuttingElement.oElement, BuiltInParameter.FABRICATION_PART_HEIGHT) as double?;
                                    if (!hext.HasValue)
                                    {
                                        hext = MepCurveUtils.GetPipeOuterDiameter(cuttingElement.oElement);
                                    }
                                }
                                else
                                {
                                    hext = MepCurveUtils.GetPipeOuterDiameter(cuttingElement.oElement);
                                }

                                // The inner diameter is read for every curve on this path, and the
                                // outer value decides the branch: with no outer diameter the
                                // element is treated as rectangular and sized from width and
                                // height parameters.
                                bext = MepCurveUtils.GetPipeInnerDiameter(cuttingElement.oElement);
                                if (!hext.HasValue)
                                {
                                    hext = ParameterUtilsAc.GetParameterValue(cuttingElement.oElement, BuiltInParameter.RBS_CURVE_WIDTH_PARAM) as double?;
                                    bext = ParameterUtilsAc.GetParameterValue(cuttingElement.oElement, BuiltInParameter.RBS_CURVE_HEIGHT_PARAM) as double?;
                                    // Cable trays fall back to their own width and height
                                    // parameters only when both generic curve parameters are
                                    // missing.
                                    if (!hext.HasValue & !bext.HasValue && cuttingElement.oElement is CableTray)
                                    {
                                        hext = ParameterUtilsAc.GetParameterValue(cuttingElement.oElement, BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM) as double?;
                                        bext = ParameterUtilsAc.GetParameterValue(cuttingElement.oElement, BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM) as double?;
                                    }
                                    thickness = ParameterUtilsAc.GetParameterValue(cuttingElement.oElement, BuiltInParameter.RBS_DUCT_WALL_THICKNESS) as double?;
                                    // A rectangular curve needs width, height and wall thickness
                                    // for a result, except a cable tray, which gets wall 0;
                                    // otherwise the result stays null.
                                    if (hext.HasValue && bext.HasValue && thickness.HasValue)
                                    {
                                        result = new DimensionsInfo(hext, bext, thickness, DimensionsSource.MepCurve);
                                    }
                                    else if (hext.HasValue && bext.HasValue && cuttingElement.oElement is CableTray)
                                    {
                                        result = new DimensionsInfo(hext, bext, 0, DimensionsSource.MepCurve);
                                    }
                                }
                                else
                                {
                                    double dIns = 0;
                                    if (bext.HasValue)
                                    {
                                        // Wall thickness is half the difference of the two
                                        // diameters: outer 0.5 and inner 0.4 give 0.05, and
                                        // Math.Abs keeps it positive if the inner value is larger.
                                        dIns = ((hext.Value - bext.Value) / 2.0);
                                    }
                                    else
                                    {
                                        // With no inner diameter the width is stored as 0 and the
                                        // wall as 0.
                                        bext = 0;
                                    }

                                    result = new DimensionsInfo(hext, bext, Math.Abs(dIns), DimensionsSource.MepCurve);
                                    if (thickness.HasValue)
                                    {
                                        // For pipe curves the fabrication height parameter, when
                                        // present, is stored in DimOD.
                                        result.DimOD = (double)thickness.Value;
                                    }
                                }
                            }
                        }
                        else
                        {
                            result = InitDimentions(cuttingElement.IFCElementData);
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        private DimensionsInfo IntiDimensionsForFitting(CuttingElement cuttingElement)
        {
            DimensionsInfo result = null;
            try
            {
                // The element is passed with its link document instance, and the solid dimensions
                // of the fitting's geometry become the result; null geometry or an exception gives
                // null.
                var gi = new FittingGeometryInformationProvider(null).Provide(new ElementAndDocInstance() { DocInst = cuttingElement.DocInfo.LinkDocInst, E = cuttingElement.oElement });
                if (gi != null)
                {
                    result = gi.SolidDimensions;
                }
            }
            catch (Exception)
            {
            }

            return result;
        }
    }
}
