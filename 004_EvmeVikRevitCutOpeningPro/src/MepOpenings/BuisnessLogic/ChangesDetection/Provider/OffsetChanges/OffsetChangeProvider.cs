/*
 * Detects whether the offset parameters of an opening element differ from the offsets stored on
 * its ElementPair. Provide reads four Double parameters in turn, namely cut offset, additional
 * top, additional bottom and depth offset, and stops at the first mismatch, so the returned list
 * holds at most one ChangeCutOffset. What counts as a mismatch depends on the opening size type:
 * for DefinedSize any non-zero parameter value is a change, otherwise the parameter must match the
 * stored offset. CompareOffsets applies the same four-step order to the stored offsets of two
 * pairs.
 */
using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.FramingDimensioning.Plugin.BuisnessLogic.Models.Flat;
using EvmeVik.ElementUtils;
using EvmeVik.Utilities;
using EvmeVik.Utilities.Extensions;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.OffsetChanges
{
    public class OffsetChangeProvider : IChangesProvider, IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
    {
        #region Class members

        private CoBimCoreManager _docH;

        #endregion

        #region Constructor

        /// <summary>
        /// Base constructor
        /// </summary>
        /// <param name="docH"></param>
        public OffsetChangeProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        #endregion

        #region Public

        /// <summary>
        /// Provides changes by <see cref="ElementPair"/> instance
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public List<ElementChangeType> Provide(ElementPair item)
        {
            var changes = new List<ElementChangeType>();

            // An exception anywhere, including during parameter lookup, leaves the list empty,
            // because the add happens only at the very end.
            try
            {
                // These hold the raw parameter values; a parameter that is absent or not stored as
                // Double leaves its value at 0, and its check is skipped entirely.
                double cutOffsetParameterValue = 0;
                double additionalTopCutOffsetParameterValue = 0;
                double additionalBottomCutOffsetParameterValue = 0;
                double depthOffsetParameterValue = 0;

                // Without an element on the pair no parameter can be read, so an empty list is
                // returned.
                if (item.oElement != null)
                {
                    var elementChangeType = ElementChangeType.None;
                    var parameter =
                        ParameterUtilsAc.GetMultiLanguageParameter(item.oElement,
                            GlobalParametersOpenings.ParameterName_CutOffset);
                    if (parameter != null && parameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
                    {
                        cutOffsetParameterValue =
                            ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(parameter);
                        // For non-DefinedSize openings the parameter must match the stored
                        // CutOffset, while for DefinedSize the stored value is ignored and any
                        // non-zero parameter counts as a change. Example: non-DefinedSize with
                        // stored 0.2 and parameter 0.2 gives no change and moves on to the top
                        // offset, whereas parameter 0.3 marks ChangeCutOffset.
                        if (!item.CutOffset.IsDoublesEqual(
                            cutOffsetParameterValue) && item.OpeningDimensionsType != OpeningSizeType.DefinedSize)
                        {
                            elementChangeType = ElementChangeType.ChangeCutOffset;
                        }
                        else if (item.OpeningDimensionsType == OpeningSizeType.DefinedSize && !0d.IsDoublesEqual(
                            cutOffsetParameterValue))
                        {
                            elementChangeType = ElementChangeType.ChangeCutOffset;
                        }
                    }

                    // Each later block runs only while no change has been found, so the order cut,
                    // top, bottom, depth decides how far reading goes. All four blocks report the
                    // same ChangeCutOffset, so the result does not tell which parameter differed.
                    if (elementChangeType == ElementChangeType.None)
                    {
                        parameter =
                            ParameterUtilsAc.GetMultiLanguageParameter(item.oElement,
                                GlobalParametersOpenings.ParameterName_Additional_Top_Cut_Offset);
                        if (parameter != null && parameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
                        {
                            additionalTopCutOffsetParameterValue =
                                ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(parameter);
                            // This uses the same rule as the cut offset, against
                            // AdditionalTopCutOffset. For example, a DefinedSize opening with a
                            // top parameter of 0.1 marks a change even when the stored value is
                            // also 0.1.
                            if (!item.AdditionalTopCutOffset.IsDoublesEqual(
                                additionalTopCutOffsetParameterValue) && item.OpeningDimensionsType !=
                                OpeningSizeType.DefinedSize)
                            {
                                elementChangeType = ElementChangeType.ChangeCutOffset;
                            }
                            else if (item.OpeningDimensionsType == OpeningSizeType.DefinedSize && !0d.IsDoublesEqual(
                                additionalTopCutOffsetParameterValue))
                            {
                                elementChangeType = ElementChangeType.ChangeCutOffset;
                            }
                        }
                    }

                    if (elementChangeType == ElementChangeType.None)
                    {
                        parameter =
                            ParameterUtilsAc.GetMultiLanguageParameter(item.oElement,
                                GlobalParametersOpenings.ParameterName_Additional_Bottom_Cut_Offset);
                        if (parameter != null && parameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
                        {
                            additionalBottomCutOffsetParameterValue =
                                ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(parameter);
                            if (!item.AdditionalBottomCutOffset.IsDoublesEqual(
                                additionalBottomCutOffsetParameterValue) && item.OpeningDimensionsType !=
                                OpeningSizeType.DefinedSize)
                            {
                                elementChangeType = ElementChangeType.ChangeCutOffset;
                            }
                            else
                            {
                                // The nested if behaves the same as the else-if branches in the
                                // other three blocks.
                                if (item.OpeningDimensionsType == OpeningSizeType.DefinedSize && !0d.IsDoublesEqual(
                                    additionalBottomCutOffsetParameterValue))
                                {
                                    elementChangeType = ElementChangeType.ChangeCutOffset;
                                }
                            }
                        }
                    }

                    if (elementChangeType == ElementChangeType.None)
                    {
                        parameter =
                            ParameterUtilsAc.GetMultiLanguageParameter(item.oElement,
                                GlobalParametersOpenings.ParameterName_DepthOffset);
                        if (parameter != null && parameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
                        {
                            depthOffsetParameterValue =
                                ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(parameter);
                            // The depth offset follows the same two rules, comparing against the
                            // stored DepthOffset.
                            if (item.OpeningDimensionsType != OpeningSizeType.DefinedSize &&
                                !item.DepthOffset.IsDoublesEqual(depthOffsetParameterValue))
                            {
                                elementChangeType = ElementChangeType.ChangeCutOffset;
                            }
                            else if (item.OpeningDimensionsType == OpeningSizeType.DefinedSize && !0d.IsDoublesEqual(
                                depthOffsetParameterValue))
                            {
                                elementChangeType = ElementChangeType.ChangeCutOffset;
                            }
                        }
                    }

                    // Only one entry is added, whichever block detected the mismatch.
                    if (elementChangeType != ElementChangeType.None)
                    {
                        changes.Add(elementChangeType);
                    }
                }
            }
            catch
            {
            }

            return changes;
        }

        #endregion

        #region Private

        /// <summary>
        /// Check element parameters
        /// </summary>
        /// <param name="pair"></param>
        /// <param name="compareTo"></param>
        /// <returns></returns>
        private List<ElementChangeType> CompareOffsets(ElementPair pair, ElementPair compareTo)
        {
            // Compares the stored offsets of two pairs in the same order as Provide, without
            // reading parameters or looking at the size type, and returns at most one
            // ChangeCutOffset.
            var changes = new List<ElementChangeType>();

            // An exception yields an empty list, as in Provide.
            try
            {
                var change = ElementChangeType.None;
                if (!pair.CutOffset.IsDoubleEqual(compareTo.CutOffset))
                {
                    change = ElementChangeType.ChangeCutOffset;
                }
                // Example: equal CutOffset, top and bottom offsets but DepthOffset 0.1 versus 0.2
                // pass the first three checks and give a single ChangeCutOffset at the last step.
                if (change == ElementChangeType.None && 
                    !pair.AdditionalTopCutOffset.IsDoubleEqual(compareTo.AdditionalTopCutOffset))
                {
                    change = ElementChangeType.ChangeCutOffset;
                }
                if (change == ElementChangeType.None && 
                    !pair.AdditionalBottomCutOffset.IsDoubleEqual(compareTo.AdditionalBottomCutOffset))
                {
                    change = ElementChangeType.ChangeCutOffset;
                }
                if (change == ElementChangeType.None && 
                    !pair.DepthOffset.IsDoubleEqual(compareTo.DepthOffset))
                {
                    change = ElementChangeType.ChangeCutOffset;
                }

                if (change != ElementChangeType.None)
                {
                    changes.Add(change);
                }
            }
            catch
            {
            }

            return changes;
        }

        #endregion
    }
}
