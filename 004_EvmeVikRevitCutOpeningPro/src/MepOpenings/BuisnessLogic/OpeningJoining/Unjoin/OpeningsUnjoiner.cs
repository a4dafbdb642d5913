/*
 * Splits joined openings back into their sub-openings. For each selected joined pair, Construct
 * deletes its element. For each live sub-pair, it recalculates the pair when its cutting element
 * still exists, inserts a fresh opening through the inserter and copies the resulting sizes onto
 * the sub-pair. The joined pair is appended after its sub-pairs; it may be cleared and marked for
 * deletion, and its host's cached datum info is removed. When enabled, a final pass after one
 * regeneration recalculates elevation and related values for the surviving pairs.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Ac.Products.Mistake.Extentions;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Unjoin
{
    public class OpeningsUnjoiner : IFactory<List<ElementPair>, List<ElementPair>>
    {
        private CoBimCoreManager _docH;
        private IValueProvider<ElementPair, ElementPair> _elementPairRecalculationProvider;
        private IValueProvider<ElementPair, OpeningCreationResult> _openingInserter;
        /// <summary>
        /// When true, Construct runs a final elevation, date, user and shape pass over the result.
        /// </summary>
        private bool _recalculateElevation;
        /// <summary>
        /// When true, each processed joined pair loses its element and sub-pairs and is marked
        /// Delete, which OpeningProcessorUnjoiner uses to drop it from the shared list.
        /// </summary>
        private bool _clearSubElementsDataAndMarkAsDelete;

        public OpeningsUnjoiner(CoBimCoreManager docH, IValueProvider<ElementPair, ElementPair> elementPairRecalculationProvider, IValueProvider<ElementPair, OpeningCreationResult> openingInserter, bool recalculateElevation, bool clearSubElementsDataAndMarkAsDelete)
        {
            _docH = docH;
            _elementPairRecalculationProvider = elementPairRecalculationProvider;
            _openingInserter = openingInserter;
            _recalculateElevation = recalculateElevation;
            _clearSubElementsDataAndMarkAsDelete = clearSubElementsDataAndMarkAsDelete;
        }

        public List<ElementPair> Construct(List<ElementPair> selectedOpeningPairs)
        {
            List<ElementPair> unjoinedPairs = new List<ElementPair>();

            if (!selectedOpeningPairs.IsNullOrEmptyIList())
            {
                foreach (var openingPair in selectedOpeningPairs)
                {
                    // The joined element is deleted and the document regenerated before any
                    // sub-opening is inserted in its place.
                    EvmeVik.ElementUtils.DocumentUtils.DeleteElement(openingPair.oElement);
                    _docH.DocH.RegenerateDocument();

                    foreach (var subPair in openingPair.SubElementPairs)
                    {
                        // Sub-pairs already marked Delete pass through unchanged, and no opening
                        // is inserted for them.
                        if (subPair.PairStateType == ElementChangeType.Delete)
                        {
                            unjoinedPairs.Add(subPair);
                            continue;
                        }

                        ElementPair actualSubPair = subPair;

                        if (subPair.CuttingElement.oElement != null)
                        {
                            actualSubPair = CalculateNewerPair(subPair);
                        }

                        // The recalculated pair may lack a family and type, so the one from the
                        // original sub-pair is copied over before insertion.
                        if (!string.IsNullOrWhiteSpace(subPair.FamilyAndType) && string.IsNullOrWhiteSpace(actualSubPair.FamilyAndType))
                        {
                            actualSubPair.FamilyAndType = subPair.FamilyAndType;
                        }

                        var newParameters = _openingInserter?.Provide(actualSubPair);

                        // Sub-pairs whose insertion returns null or an invalid result are left out
                        // of the returned list.
                        if (newParameters != null && newParameters.IsValid())
                        {
                            if (newParameters.DimAndShape != null)
                            {
                                // For round openings, the larger of H and W becomes the outer
                                // diameter and DimOD, and the smaller becomes the inner diameter.
                                // H 200 with W 150 and H 150 with W 200 both give 200 and 150.
                                if (newParameters.DimAndShape.Shape == OpeningShape.Round)
                                {
                                    var values = new List<double>() { newParameters.DimAndShape.H, newParameters.DimAndShape.W };

                                    actualSubPair.InsertedDimentions.HeightOrOuterDiameter = values.Max(x => x);
                                    actualSubPair.InsertedDimentions.WidthOrInnerDiameter = values.Min(x => x);
                                    actualSubPair.InsertedDimentions.DimOD = values.Max(x => x);
                                }
                                else
                                {
                                    actualSubPair.InsertedDimentions.HeightOrOuterDiameter = newParameters.DimAndShape.H;
                                    actualSubPair.InsertedDimentions.WidthOrInnerDiameter = newParameters.DimAndShape.W;
                                }

                                actualSubPair.Depth = newParameters.DimAndShape.Depth;
                                actualSubPair.InsertedDimentions.Depth = newParameters.DimAndShape.Depth;

                                // PartialDepthCutout is also written to the original sub-pair,
                                // because actualSubPair may be a different object returned by the
                                // recalculation.
                                subPair.InsertedDimentions.PartialDepthCutout = newParameters.DimAndShape.PartialDepthCutout;
                                actualSubPair.InsertedDimentions.PartialDepthCutout = newParameters.DimAndShape.PartialDepthCutout;
                            }

                            actualSubPair.oElement = newParameters.Instance;

                            actualSubPair.AssignOpeningInfoAfterInsertion(_docH.DocH);
                            unjoinedPairs.Add(actualSubPair);
                        }
                    }

                    if (_clearSubElementsDataAndMarkAsDelete)
                    {
                        openingPair.oElement = null;
                        openingPair.SubElementPairs = null;
                        openingPair.PairStateType = ElementChangeType.Delete;
                    }

                    // Removes the host's entry from the cached datum info, keyed by the host's
                    // GUID per link instance. A missing manager, parser or cache skips the
                    // removal.
                    _docH?.BimParser?.HostDatumInfoProviderCached?.RemoveItem(openingPair?.HostElement?.UniqueGuidByLinkInstance);

                    unjoinedPairs.Add(openingPair);
                }
            }

            // One regeneration with a view refresh comes before the pass. Pairs marked Delete or
            // without a valid element id are skipped, and a failure on one pair does not stop the
            // others.
            if (_recalculateElevation && !unjoinedPairs.IsNullOrEmptyIList())
            {
                _docH.DocH.RegenerateWithRefreshActiveView();

                foreach (var item in unjoinedPairs)
                {
                    try
                    {
                        if (item != null && item.PairStateType != ElementChangeType.Delete && item.oElement.Id != ElementId.InvalidElementId)
                        {
                            string reason = string.Empty;
                            item.CalculateElevation(_docH.DocH.UiApp, out reason, false);
                            item.AssignDateCreated(_docH.DocH.UiApp);
                            item.AssignUserName(_docH.DocH.UiApp);
                            item.AssignShapeValue(_docH.DocH.UiApp);
                        }
                    }
                    catch
                    { 
                    }
                }
            }
            return unjoinedPairs;
        }

        private ElementPair CalculateNewerPair(ElementPair item)
        {
            try
            {
                // Returns the recalculated pair, or the original one if the provider throws.
                return _elementPairRecalculationProvider.Provide(item);
            }
            catch
            {
            }
            return item;
        }
    }
}
