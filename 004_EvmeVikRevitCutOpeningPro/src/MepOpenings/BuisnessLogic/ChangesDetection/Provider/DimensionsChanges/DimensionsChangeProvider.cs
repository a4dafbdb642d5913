/*
 * Decides whether an opening's size in the model differs from the size its pair expects. It
 * returns a list that is either empty or holds one ElementChangeType.ChangeDimension. Provide
 * reads the width and height parameters for a rectangle, or the diameter for a round shape. It
 * then picks the expected size from the pair's status and sizing mode: fixed constants or
 * calculated dimensions for new openings, and the inserted dimensions for any other status. For
 * new openings, most mismatches are checked again against a size recomputed by the hub's
 * DimAndShapeForRevisionProvider before they count. Any exception is swallowed and gives an empty
 * list.
 */
using System.Collections.Generic;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.DimensionsChanges
{
    /// <summary>
    ///     Поставщик изменений в размерах
    /// </summary>
    public class DimensionsChangeProvider : IChangesProvider,
        IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
    {
        /// <summary>
        ///     Document hub
        /// </summary>
        private CoBimCoreManager _docH;

        /// <summary>
        ///     Конструктор
        /// </summary>
        /// <param name="docH"></param>
        public DimensionsChangeProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        /// <summary>
        ///     Предоставление изменений
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public List<ElementChangeType> Provide(ElementPair item)
        {
            // An empty list means no size change; at most one entry is added at the end.
            var changesList = new List<ElementChangeType>();
            try
            {
                var changeTypeResult = ElementChangeType.None;
                // Both values stay 0 when a parameter is missing or not stored as a double, so a
                // missing parameter is compared as 0 against the expected size.
                double currentOpeningWidth = 0;
                double currentOpeningHeigth = 0;
                if (item.oElement != null)
                {
                    if (item.CurrentElementForm == OpeningShape.Rectangle)
                    {
                        // The b and h parameters are read before the status branch, so every
                        // rectangle branch below compares the same two values.
                        var oW = item.oElement.GetParameter(
                            GlobalParametersOpenings.b_ParameterName);
                        var oH = item.oElement.GetParameter(
                            GlobalParametersOpenings.h_ParameterName);
                        if (oW != null)
                        {
                            if (oW.StorageType == StorageType.Double)
                            {
                                currentOpeningWidth = oW.GetParameterValueAsDoubleNotNullable();
                            }
                        }

                        if (oH != null)
                        {
                            if (oH.StorageType == StorageType.Double)
                            {
                                currentOpeningHeigth = oH.GetParameterValueAsDoubleNotNullable();
                            }
                        }

                        // Only new openings are checked against the configured size; openings in
                        // any other status are compared with InsertedDimentions and never
                        // recomputed.
                        if (item.OpeningStatus ==
                            OpeningType.New)
                        {
                            if (item.OpeningDimensionsType == OpeningSizeType.DefinedSize)
                            {
                                // The fixed constants are compared first, and the recompute runs
                                // only when they differ. Example: the model has 0.5 x 0.3, the
                                // constants are 0.5 x 0.4, and the recompute gives 0.5 x 0.3. The
                                // constant check fails, the recompute matches, and no change is
                                // reported.
                                if (!currentOpeningHeigth.IsDoublesEqual(item.OpeningHeightConst) ||
                                    !currentOpeningWidth.IsDoublesEqual(item.OpeningWidthConst))
                                {
                                    var dandshape =
                                        _docH.BimParser.DimAndShapeForRevisionProvider
                                            .Provide(item);
                                    // The recomputed size overrides the constants: a change is
                                    // flagged only when the model also differs from it, or when no
                                    // size could be recomputed.
                                    if (dandshape != null)
                                    {
                                        if (!currentOpeningHeigth.IsDoublesEqual(
                                                dandshape.DimAndShape.H) ||
                                            !currentOpeningWidth.IsDoublesEqual(
                                                dandshape.DimAndShape.W))
                                        {
                                            changeTypeResult = ElementChangeType.ChangeDimension;
                                        }
                                    }
                                    else if (dandshape == null)
                                    {
                                        changeTypeResult = ElementChangeType.ChangeDimension;
                                    }
                                }
                            }
                            else
                            {
                                // As in the defined-size branch, the recomputed size is compared,
                                // and a failed recompute flags the change.
                                if (!currentOpeningWidth.IsDoublesEqual(item.Dimentions.WidthOrInnerDiameter) ||
                                    !currentOpeningHeigth.IsDoublesEqual(item.Dimentions.HeightOrOuterDiameter))
                                {
                                    var dandshape =
                                        _docH.BimParser.DimAndShapeForRevisionProvider
                                            .Provide(item);
                                    if (dandshape != null)
                                    {
                                        if (!currentOpeningHeigth.IsDoublesEqual(
                                                dandshape.DimAndShape.H) ||
                                            !currentOpeningWidth.IsDoublesEqual(
                                                dandshape.DimAndShape.W))
                                        {
                                            changeTypeResult = ElementChangeType.ChangeDimension;
                                        }
                                    }
                                    else if (dandshape == null)
                                    {
                                        changeTypeResult = ElementChangeType.ChangeDimension;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For openings that are not new, the model is compared directly with
                            // the dimensions recorded at insertion, with no recompute, so any
                            // difference from those values is reported.
                            if (!currentOpeningWidth.IsDoublesEqual(item.InsertedDimentions.WidthOrInnerDiameter) ||
                                !currentOpeningHeigth.IsDoublesEqual(item.InsertedDimentions.HeightOrOuterDiameter))
                            {
                                changeTypeResult = ElementChangeType.ChangeDimension;
                            }
                        }
                    }
                    else if (item.CurrentElementForm == OpeningShape.Round)
                    {
                        // Round openings read only the diameter parameter; the value goes into
                        // currentOpeningHeigth, and currentOpeningWidth stays 0 and is not
                        // compared.
                        var oD = item.oElement.GetParameter(
                            GlobalParametersOpenings.D_ParameterName);
                        if (oD != null)
                        {
                            if (oD.StorageType == StorageType.Double)
                            {
                                currentOpeningHeigth = oD.GetParameterValueAsDoubleNotNullable();
                            }
                        }

                        if (item.OpeningStatus ==
                            OpeningType.New)
                        {
                            if (item.OpeningDimensionsType == OpeningSizeType.DefinedSize)
                            {
                                // Unlike the rectangle branch, a fixed-size round opening is
                                // compared only with OpeningDiameterConst, and a mismatch is
                                // reported without asking for a recompute.
                                if (!currentOpeningHeigth.IsDoublesEqual(item.OpeningDiameterConst))
                                {
                                    changeTypeResult = ElementChangeType.ChangeDimension;
                                }
                            }
                            else
                            {
                                // The calculated round size comes from
                                // ActualHeightOrOuterDiameter. On a mismatch, the recomputed
                                // shape's GetDiameter result decides, and a null recompute flags
                                // the change.
                                if (!currentOpeningHeigth.IsDoublesEqual(item.Dimentions.ActualHeightOrOuterDiameter))
                                {
                                    var dandshape =
                                        _docH.BimParser.DimAndShapeForRevisionProvider
                                            .Provide(item);
                                    if (dandshape != null)
                                    {
                                        if (!currentOpeningHeigth.IsDoublesEqual(
                                                dandshape.DimAndShape.GetDiameter()))
                                        {
                                            changeTypeResult = ElementChangeType.ChangeDimension;
                                        }
                                    }
                                    else if (dandshape == null)
                                    {
                                        changeTypeResult = ElementChangeType.ChangeDimension;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!currentOpeningHeigth.IsDoublesEqual(item.InsertedDimentions
                                    .ActualHeightOrOuterDiameter))
                            {
                                changeTypeResult = ElementChangeType.ChangeDimension;
                            }
                        }
                    }
                }

                // None is left when oElement is null, when the shape is neither rectangle nor
                // round, or when all compared sizes matched; the list then stays empty.
                if (changeTypeResult != ElementChangeType.None)
                {
                    changesList.Add(changeTypeResult);
                }
            }
            catch
            {
                //ignored
            }

            // Callers get an empty list both for an unchanged opening and for one whose check
            // threw.
            return changesList;
        }
    }
}
