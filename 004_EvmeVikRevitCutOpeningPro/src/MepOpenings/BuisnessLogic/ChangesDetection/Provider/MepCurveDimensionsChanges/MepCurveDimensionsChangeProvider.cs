/*
 * Detects whether the cutting element behind an opening pair has changed size, by comparing its
 * stored insulation thickness and dimensions with values read now from the model. Provide sends a
 * joined pair's sub-pairs, or a single pair directly, into CheckForMepCurveDimensionsChange. That
 * method skips unsuitable pairs and expands combined cutting elements into their parts, and
 * CompareCuttingElementDimensions does the actual comparison. The returned list holds at most one
 * entry.
 */
using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.FramingDimensioning.Plugin.BuisnessLogic.Models.Flat;
using EvmeVik.MepUtils;
using EvmeVik.Utilities;
using EvmeVik.Utilities.Extensions;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.MepCurveDimensionsChanges
{
    internal class MepCurveDimensionsChangeProvider : IChangesProvider, IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
    {
        #region Class members

        /// <summary>
        /// Supplies the BimParser whose DimensionsInfoProvider reads the cutting element's current
        /// dimensions.
        /// </summary>
        private CoBimCoreManager _coCore;

        #endregion

        #region Constructor

        /// <summary>
        /// Base constructor
        /// </summary>
        /// <param name="coCore"></param>
        public MepCurveDimensionsChangeProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }

        #endregion

        #region Public

        /// <inheritdoc/>
        public List<ElementChangeType> Provide(ElementPair item)
        {
            var changes = new List<ElementChangeType>();

            // Any exception is swallowed, and the caller then receives an empty list, since the
            // add happens only after the checks finish.
            try
            {
                var change = ElementChangeType.None;
                // For a joined pair, a size change in any sub-pair is reported as Unjoin rather
                // than as a dimension change. The loop stops at the first changed sub-pair, so a
                // joined pair with no changed sub-pair stays None.
                if (item.IsJoined)
                {
                    foreach (var pair in item.SubElementPairs)
                    {
                        change = CheckForMepCurveDimensionsChange(pair);
                        if (change != ElementChangeType.None)
                        {
                            change = ElementChangeType.Unjoin;
                            break;
                        }
                    }
                }
                else
                {
                    change = CheckForMepCurveDimensionsChange(item);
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

        #region Private

        /// <summary>
        /// Check for mep curve dimensions changing
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private ElementChangeType CheckForMepCurveDimensionsChange(ElementPair item)
        {
            // Pairs whose cutting element has no oElement, or whose opening size type is
            // DefinedSize, report None without any comparison.
            if (item.CuttingElement?.oElement != null &&
                item.OpeningDimensionsType != OpeningSizeType.DefinedSize)
            {
                // A combined cutting element reports the change of its first changed part, and
                // later parts are not examined.
                if (item.CuttingElement is CombinedCuttingElement combinedCuttingElement)
                {
                    foreach (var cuttingElement in combinedCuttingElement.CuttingElements)
                    {
                        var change = CompareCuttingElementDimensions(cuttingElement);
                        if (change != ElementChangeType.None)
                        {
                            return change;
                        }
                    }
                }
                else
                {
                    return CompareCuttingElementDimensions(item.CuttingElement);
                }
            }

            return ElementChangeType.None;
        }

        /// <summary>
        /// Compare cutting opening dimensions by insulation thickness for <see cref="MEPCurve"/>
        /// </summary>
        /// <param name="ce"></param>
        /// <returns></returns>
        private ElementChangeType CompareCuttingElementDimensions(CuttingElement ce)
        {
            // Insulation thickness is checked first, so a thickness change returns
            // CuttingElementChangedDimensions without querying dimensions at all.
            if (!ce.oElement.GetInsullationThickness().IsDoublesEqual(ce.InsulationThickness))
            {
                return ElementChangeType.CuttingElementChangedDimensions;
            }
            var dimmensions = _coCore.BimParser.DimensionsInfoProvider.GetDimmensions(ce);
            // Fittings are compared against the stored FittingDimentions and other elements
            // against Dimensions, each by AreEqualBySizes with the freshly read values.
            if (GlobalParametersOpenings.IsFittingCuttingElement(ce.oElement))
            {
                if (!ce.FittingDimentions.AreEqualBySizes(dimmensions))
                {
                    return ElementChangeType.CuttingElementChangedDimensions;
                }
            }
            else
            {
                if (!ce.Dimensions.AreEqualBySizes(dimmensions))
                {
                    return ElementChangeType.CuttingElementChangedDimensions;
                }
            }
            return ElementChangeType.None;
        }
        #endregion
    }
}
