/*
 * Holds the computed size, shape, depth and face offset of a cutout and moves them between an
 * opening instance's parameters and an element pair. SetDimensions pushes the stored values onto a
 * placed family instance, writing a parameter only when it differs from the current value.
 * AssignInsertionDimensions copies the same values into a pair's inserted dimensions. Two static
 * helpers derive sizes independently: GetWH reads half-width and half-height from a pair's
 * measured or fixed dimensions, and GetWHRecalculated enlarges a size for an offset passage
 * through a host of given thickness.
 */
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms
{
    /// <summary>
    /// Хранит геометрию выреза
    /// </summary>
    public class DimensionsAndShape
    {
        /// <summary>
        /// Chooses which size parameters SetDimensions writes and how AssignInsertionDimensions
        /// orders H and W; any shape other than Round or Rectangle gets only depth and face offset
        /// written.
        /// </summary>
        public OpeningShape Shape { get; set; }
        public double W { get; set; }
        public double H { get; set; }
        public double Depth { get; set; }        
        public double FaceOffset { get; set; }
        public bool PartialDepthCutout { get; set; }
        /// <summary>
        /// Returns the larger of H and W, the same value SetDimensions writes to the diameter of a
        /// round opening; H 0.3 and W 0.5 give 0.5.
        /// </summary>
        public double GetDiameter()
        {
            return Math.Max(H, W);
        }
        /// <summary>
        /// Each parameter is read first and written only when the values differ by the utility's
        /// tolerance, so an unchanged instance receives no writes. Depth and face offset are
        /// handled for every shape and are found through the multi-language lookup, unlike the size
        /// parameters. Any exception is swallowed, so a failure midway leaves earlier parameters
        /// written and later ones untouched, with no sign to the caller.
        /// </summary>
        public void SetDimensions(Element instance)
        {
            try
            {
                double r1;
                switch (Shape)
                {
                    // A round opening has a single size: the larger of H and W becomes its
                    // diameter.
                    case OpeningShape.Round:
                        r1 = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(instance, GlobalParametersOpenings.D_ParameterName);
                        double d2 = Math.Max(H,W);
                        if (!EvmeVik.Utilities.DoubleUtilities.IsDoublesEqual(r1, d2))
                        {
                            Parameter p = ParameterUtilsAc.GetParameter(instance, GlobalParametersOpenings.D_ParameterName);
                            // A missing diameter parameter is skipped rather than raising.
                            if (p != null)
                            {
                                ParameterUtilsAc.SetParameterValue(p, d2);
                            }
                        }
                        break;
                    // Width goes to the b parameter and height to the h parameter, each compared
                    // and written on its own.
                    case OpeningShape.Rectangle:
                        r1 = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(instance, GlobalParametersOpenings.b_ParameterName);
                        if (!EvmeVik.Utilities.DoubleUtilities.IsDoublesEqual(r1, W))
                        {
                            Parameter p = ParameterUtilsAc.GetParameter(instance, GlobalParametersOpenings.b_ParameterName);
                            if (p != null)
                            {
                                ParameterUtilsAc.SetParameterValue(p, W);
                            }
                        }
                        r1 = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(instance, GlobalParametersOpenings.h_ParameterName);
                        if (!EvmeVik.Utilities.DoubleUtilities.IsDoublesEqual(r1, H))
                        {
                            Parameter p = ParameterUtilsAc.GetParameter(instance, GlobalParametersOpenings.h_ParameterName);
                            if (p != null)
                            {
                                ParameterUtilsAc.SetParameterValue(p, H);
                            }
                        }
                        break;
                }
                // Runs after the shape switch for every shape, including ones the switch does not
                // handle.
                r1 = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(instance, GlobalParametersOpenings.ParameterName_Depth);
                if(!EvmeVik.Utilities.DoubleUtilities.IsDoublesEqual(r1, Depth))
                {
                    ParameterUtilsAc.SetParameterValue(
                        ParameterUtilsAc.GetMultiLanguageParameter(instance, GlobalParametersOpenings.ParameterName_Depth), Depth);
                }
                r1 = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(instance, GlobalParametersOpenings.ParameterName_FaceOffset);
                if (!EvmeVik.Utilities.DoubleUtilities.IsDoublesEqual(r1, FaceOffset))
                {
                    ParameterUtilsAc.SetParameterValue(
                        ParameterUtilsAc.GetMultiLanguageParameter(instance, GlobalParametersOpenings.ParameterName_FaceOffset), FaceOffset);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Produces half-sizes, not full sizes: every branch divides by two, and both outputs stay
        /// 0 when the pair or its dimensions are null. Fitting and combined fitting-with-curve
        /// sources take height and width from the nominal values, or the actual outer size for both
        /// when the current form is round. A DefinedSize pair has everything overridden by its
        /// fixed constants at the end.
        /// </summary>
        public static void GetWH(ElementPair pair, out double w, out double h)
        {
            w = 0;
            h = 0;
            if (pair?.Dimentions != null)
            {
                if (pair.Dimentions.Source == DimensionsSource.Fitting)
                {
                    h = pair.Dimentions.HeightOrOuterDiameter / 2;
                    w = pair.Dimentions.WidthOrInnerDiameter / 2;

                    if (pair.CurrentElementForm == OpeningShape.Round)
                    {
                        h = pair.Dimentions.ActualHeightOrOuterDiameter / 2;
                        w = pair.Dimentions.ActualHeightOrOuterDiameter / 2;
                    }
                }
                else if (pair.Dimentions.Source == DimensionsSource.CombinedFittingsWithMepCurves)
                {
                    h = pair.Dimentions.HeightOrOuterDiameter / 2;
                    w = pair.Dimentions.WidthOrInnerDiameter / 2;
                    if (pair.CurrentElementForm == OpeningShape.Round)
                    {
                        h = pair.Dimentions.ActualHeightOrOuterDiameter / 2;
                        w = pair.Dimentions.ActualHeightOrOuterDiameter / 2;
                    }
                }
                else
                {
                    // Any other source uses the actual height with the nominal width; the checks
                    // below then replace the width when the current form or the element form is
                    // round, in that order.
                    h = pair.Dimentions.ActualHeightOrOuterDiameter / 2;
                    w = pair.Dimentions.WidthOrInnerDiameter / 2;

                    if (pair.CurrentElementForm == OpeningShape.Round)
                    {
                        w = pair.Dimentions.ActualHeightOrOuterDiameter / 2;
                    }

                    if (pair.CurrentElementForm == OpeningShape.Rectangle && pair.ElementForm == OpeningShape.Round)
                    {
                        w = pair.Dimentions.ActualHeightOrOuterDiameter / 2;
                    }

                    // A rectangular element cut by a round opening gets the half-diagonal as
                    // radius: actual height 0.6 and width 0.8 give sqrt(0.3² + 0.4²) = 0.5 for
                    // both outputs.
                    if (pair.ElementForm == OpeningShape.Rectangle && pair.CurrentElementForm == OpeningShape.Round)
                    {
                        w = Math.Sqrt(Math.Pow(pair.Dimentions.ActualHeightOrOuterDiameter / 2, 2) + Math.Pow(pair.Dimentions.WidthOrInnerDiameter / 2, 2));
                        h = w;
                    }
                }
                // Applied last, so fixed sizes win over any measured value; a round opening uses
                // the fixed diameter for both halves.
                if (pair.OpeningDimensionsType == OpeningSizeType.DefinedSize)
                {                    
                    if (pair.CurrentElementForm == OpeningShape.Round)
                    {
                        h = pair.OpeningDiameterConst / 2;
                        w = pair.OpeningDiameterConst / 2;
                    }
                    else
                    {
                        h = pair.OpeningHeightConst / 2;
                        w = pair.OpeningWidthConst / 2;
                    }
                }
            }
        }
        /// <summary>
        /// Enlarges a size for a passage offset by horizontal_delta and vertical_delta across
        /// hostThickness, which must be nonzero. Each side grows by the projected slope, is
        /// doubled, and then has the delta added: width 0.5, horizontal_delta 0.3 and thickness 0.4
        /// give a projection delta of 0.375, a projection of sqrt(0.25 + 0.140625) = 0.625, and a
        /// result of 0.625·2 + 0.3 = 1.55.
        /// </summary>
        public static void GetWHRecalculated(double width, double height, double horizontal_delta, double vertical_delta, double hostThickness,
            out double widthRecalculated, out double heightRecalculated)
        {
            double _width = width;
            double _height = height;
            double widthProjection_delta = _width * horizontal_delta / hostThickness;
            double widthProjection = Math.Sqrt(Math.Pow(_width, 2) + Math.Pow(widthProjection_delta, 2));
            double heigthProjection = 0;
            double heightProjection_delta = _height * vertical_delta / hostThickness;
            // Height is projected only when the vertical delta exceeds 0.01; otherwise it is just
            // doubled plus the delta, whereas width has no such threshold.
            if (vertical_delta > 0.01)
            {
                heigthProjection = Math.Sqrt(Math.Pow(_height, 2) + Math.Pow(heightProjection_delta, 2));
            }
            else
            {
                heigthProjection = _height;
            }
            widthRecalculated =  widthProjection * 2 + horizontal_delta;
            heightRecalculated = heigthProjection * 2 + vertical_delta;
        }
        /// <summary>
        /// Requires item.InsertedDimentions to be non-null. A round opening stores the larger of H
        /// and W as outer diameter and height and the smaller as width, so H 0.3 and W 0.5 give 0.5
        /// and 0.3; a rectangle keeps H and W as they are.
        /// </summary>
        public void AssignInsertionDimensions(ElementPair item)
        {
            if(Shape == OpeningShape.Round)
            {
                List<double> dimensions = new List<double>() { H,W };
                item.InsertedDimentions.HeightOrOuterDiameter = dimensions.Max(x => x);
                item.InsertedDimentions.WidthOrInnerDiameter = dimensions.Min(x => x);
                item.InsertedDimentions.DimOD = dimensions.Max(x => x);
            }
            else
            {
                item.InsertedDimentions.HeightOrOuterDiameter = H;
                item.InsertedDimentions.WidthOrInnerDiameter = W;
            }            
            // Depth goes to both the pair and its inserted dimensions, together with the
            // partial-depth flag.
            item.Depth = Depth;
            item.InsertedDimentions.Depth = Depth;
            item.InsertedDimentions.PartialDepthCutout = PartialDepthCutout;
        }
    }
}
