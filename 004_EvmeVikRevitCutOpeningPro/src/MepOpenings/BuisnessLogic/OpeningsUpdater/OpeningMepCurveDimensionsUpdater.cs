/*
 * Recomputes an opening's dimensions from its cutting element and host and writes them to the
 * existing opening element, without moving or replacing it. After a reported change, and outside
 * undo, a fresh pair is built from the cutting and host elements and filled by the pair-info
 * filler. It then runs through the insertion data and dimension-and-shape providers. The fresh
 * pair keeps the original's SizeBy setting, and fittings get their geometry info filled and their
 * element forms restored from the original. The computed dimensions are set on the element, the
 * fresh pair's data is copied back onto the original pair, and that pair is returned as Updated.
 */
using EvmeVik.ErrorsReporting;
using System.Linq;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.Enums;
using Autodesk.Revit.DB;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Utilities;
using EvmeVik.Utilities;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ElementALignmentManager;
using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
    /// <summary>   A change dimensions. </summary>
    public class OpeningMepCurveDimensionsUpdater : IOpeningUpdateProvider, IValueProvider<ElementPair, IOpeningUpdateResult>
    {
        private CoBimCoreManager _coCore;
        private OpeningUpdaterFactoryArgs _args;
        private IChangesProvider _changeProvider;
        /// <summary>   Initializes a new instance of the &lt;see cref="OpeningMepCurveDimensionsUpdater"/&gt; class. </summary>
        /// <param name="coCore">           The core co. </param>
        /// <param name="args">             The arguments. </param>
        /// <param name="changeProvider">   The change provider. </param>
        public OpeningMepCurveDimensionsUpdater(CoBimCoreManager coCore, ConfigurationVM config,
            OpeningUpdaterFactoryArgs args, IChangesProvider changeProvider)
        {
            _coCore = coCore;
            _args = args;
            _changeProvider = changeProvider;
        }

        /// <summary>   Provides the given item. </summary>
        /// <param name="item"> The item. </param>
        /// <returns>   An IOpeningUpdateResult. </returns>
        public IOpeningUpdateResult Provide(ElementPair item)
        {
            // Null when no change is reported, in undo mode, when the fresh pair is excluded, when
            // the insertion data fails its checks, or when no dimensions are produced.
            IOpeningUpdateResult result = null;

            // Undo is excluded, so in undo mode this updater never changes the pair.
            if (!_changeProvider.Provide(item).IsNullOrEmptyIList()
                && !_args.Undo)
            {
                // A new pair is built from the same cutting and host elements and their documents,
                // so the recalculation does not reuse dimensions stored on item; item itself is
                // only updated at the end.
                ElementPair pInfo = new ElementPair(item.CuttingElement.oElement, item.CuttingElement.DocInfo, item.HostElement.oElement, item.HostElement.DocInfo);
                // The category is set before filling, from the cutting element and the new pair's
                // element form.
                pInfo.CuttingElement.ElementCategory = GlobalParametersOpenings.GetElementCategoryEnumByPelreLiaCutElement(pInfo.CuttingElement, pInfo.ElementForm);
                
                pInfo = _coCore.BimParser.PairInfoFiller.Provide(pInfo);

                // SizeBy is carried over from the original pair; this is skipped when either pair
                // has no dimensions.
                if(pInfo.Dimentions != null && item.Dimentions != null)
                {
                    pInfo.Dimentions.SizeBy = item.Dimentions.SizeBy;
                }

                // The pair proceeds if either the exclude category is None or the exclude reason
                // is NotExcluded; it is skipped only when both indicate exclusion.
                if (pInfo.ExcludeCategory == ExcludeCategory.None || pInfo.ExcludeReason == ExcludeReason.NotExcluded)
                {
                    var oic = _coCore.BimParser.InsertionDataProvider.Provide(pInfo);

                    // Insertion data is used only when its status is NotExcluded and it has an
                    // intersection point.
                    if (oic != null &&
                        oic.InsertionStatus == ExcludeReason.NotExcluded
                        && oic.IntersectionPoint != null)
                    {
                        // For fittings the fitting geometry info is filled on the fresh pair, then
                        // ElementForm and CurrentElementForm are restored from the original after
                        // filling.
                        if (GlobalParametersOpenings.IsFittingCuttingElement(item.CuttingElement.oElement))
                        {
                            pInfo = _coCore.BimParser.FittingGeometryInformationProvider.FillFittingElementsInfo(pInfo);
                            pInfo.ElementForm = item.ElementForm;
                            pInfo.CurrentElementForm = item.CurrentElementForm;
                        }

                        var dims = _coCore.BimParser.DimAndShapeProvider.Provide(new OpeningCreationData()
                        {
                            InsertionData = oic,
                            Pair = pInfo
                        });

                        if (dims != null)
                        {
                            // The fresh pair may have no inserted dimensions yet, so one is
                            // created before values are written to it.
                            if (pInfo.InsertedDimentions == null)
                            {
                                pInfo.InsertedDimentions = new DimensionsInfo();
                            }

                            // For round shapes the larger of H and W becomes the outer diameter
                            // and DimOD and the smaller the inner; H 0.25 and W 0.15 give outer
                            // 0.25 and inner 0.15.
                            if (dims.Shape == OpeningShape.Round)
                            {
                                var trios = new List<double>()
                                {
                                    dims.H,
                                    dims.W
                                };

                                pInfo.InsertedDimentions.HeightOrOuterDiameter = trios.Max(x => x);
                                pInfo.InsertedDimentions.WidthOrInnerDiameter = trios.Min(x => x);
                                pInfo.InsertedDimentions.DimOD = trios.Max(x => x);
                            }
                            else
                            {
                                pInfo.InsertedDimentions.HeightOrOuterDiameter = dims.H;
                                pInfo.InsertedDimentions.WidthOrInnerDiameter = dims.W;
                            }

                            // Dimensions are written to the existing opening element, and the
                            // fresh pair's dimension, insulation and fitting data are copied onto
                            // item, which is the pair returned.
                            dims.SetDimensions(item.oElement);
                            item.InsertedDimentions = pInfo.InsertedDimentions;
                            item.Dimentions = pInfo.Dimentions;
                            item.CuttingElement.InsulationThickness = pInfo.CuttingElement.InsulationThickness;
                            item.CuttingElement.FittingDimentions = pInfo.CuttingElement.FittingDimentions;
                            item.CuttingElement.Dimensions = pInfo.CuttingElement.Dimensions;

                            // For fittings the initial fitting info on item is taken from the
                            // fresh pair's fitting geometry.
                            if (GlobalParametersOpenings.IsFittingCuttingElement(item.CuttingElement.oElement))
                            {
                                _coCore.BimParser.FittingGeometryInformationProvider.AssignInitialFittingInfoForPair(item, 
                                    pInfo.CuttingElement.FittingGeometryInfo);
                            }

                            result = new OpeningUpdateResult()
                            {
                                Pair = item,
                                UpdateResult = ElementChangeTypeResult.Updated
                            };
                        }
                    }
                }                
            }

            return result;
        }
    }
}
