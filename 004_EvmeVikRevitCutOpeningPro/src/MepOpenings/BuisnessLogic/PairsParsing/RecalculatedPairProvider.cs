/*
 * Rebuilds a pair from its cutting and host elements so its geometry is recomputed, then carries
 * the given pair's settings over. The fresh pair goes through the shared pair info filler.
 * Afterwards its forms, fitting data, offsets, marking, export and copy parameters, elevation and
 * fixed-size settings are copied from the given pair, overriding what the filler derived.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing
{    
    public class RecalculatedPairProvider : IRecalculatedPairProvider
    {
        private CoBimCoreManager _coCore;        
        public RecalculatedPairProvider(CoBimCoreManager coCore, IValueProvider<ElementPair, ElementPair> pairInfoFiller)
        {
            _coCore = coCore;            
        }

        public ElementPair Provide(ElementPair item)
        {
            try
            {
                ElementPair oldPair = new ElementPair(item.CuttingElement.oElement, item.CuttingElement.DocInfo, item.HostElement.oElement, item.HostElement.DocInfo);

                // The category is set before filling, from the new pair's ElementForm as it stands
                // right after construction, not from the given pair's form.
                oldPair.CuttingElement.ElementCategory =
                    GlobalParametersOpenings.GetElementCategoryEnumByPelreLiaCutElement(oldPair.CuttingElement, oldPair.ElementForm);
                
                oldPair = this._coCore.BimParser.PairInfoFiller.Provide(oldPair);

                // Forms are copied after filling, so the given pair's shapes replace the ones the
                // filler derived.
                oldPair.ElementForm = item.ElementForm;
                oldPair.CurrentElementForm = item.CurrentElementForm;
                

                // When the given pair carried fitting geometry, it is reapplied and its adjusted
                // dimensions replace the filled ones.
                if(item.CuttingElement.FittingGeometryInfo != null)
                {
                    _coCore.BimParser.FittingGeometryInformationProvider.AssignInitialFittingInfoForPair(oldPair, item.CuttingElement.FittingGeometryInfo);
                    oldPair.Dimentions = item.CuttingElement.FittingGeometryInfo.AdjustedDimensions;                    
                }
                // SizeBy is carried over only when both pairs have dimensions.
                if(oldPair.Dimentions != null && item.Dimentions != null)
                {
                    oldPair.Dimentions.SizeBy = item.Dimentions.SizeBy;                        
                }                
                oldPair.CutOffset = item.CutOffset;
                oldPair.AdditionalBottomCutOffset = item.AdditionalBottomCutOffset;
                oldPair.AdditionalTopCutOffset = item.AdditionalTopCutOffset;
                oldPair.DepthOffset = item.DepthOffset;
                oldPair.MarkingValue = item.MarkingValue;
                oldPair.ProcessedByConfigName = item.ProcessedByConfigName;
                oldPair.CuttingElement.ExportParameters = item.CuttingElement.ExportParameters;
                oldPair.CuttingElement.ParametersForCopy = item.CuttingElement.ParametersForCopy;
                oldPair.CuttingElement.CutCategoryName = item.CuttingElement.CutCategoryName;
                oldPair.ElevationSystem = item.ElevationSystem;
                oldPair.ElevationPosition = item.ElevationPosition;
                oldPair.OpeningDimensionsType = item.OpeningDimensionsType;
                oldPair.OpeningDiameterConst = item.OpeningDiameterConst;
                oldPair.OpeningHeightConst = item.OpeningHeightConst;
                oldPair.OpeningWidthConst = item.OpeningWidthConst;
                return oldPair;
            }
            catch
            {

            }
            // Any exception falls back to returning the given pair unchanged.
            return item;
        }
    }
}
