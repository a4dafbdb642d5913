/*
 * Creates an opening instance for pairs the creation chain routes here as simple walls, the first
 * test in that chain. Size and shape come from DimAndShapeGeneralProvider, the family symbol from
 * the pair and shape, and placement from OpeningInserter.PlaceInstanceInstance. After placement
 * the dimensions are written into the instance, and the location can be reset to the computed
 * insertion point. Missing input, symbol or instance makes it return null.
 */
#region Namespaces

using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Providers
{
    /// <summary>
    /// Провайдер по вычислению габаритной формы и будущего местоположения для размещения проёма
    /// </summary>
    internal class OpeningInSimpleWallProvider : IOpeningCreationProvider
    {
        /// <summary>
        /// Собственный документ
        /// </summary>
        private CoBimCoreManager _docH;

        /// <summary>
        /// Провайдер по построению габаритной модели 
        /// для будущего размещения проёма во вкладке документа
        /// </summary>
        private IValueProvider<OpeningCreationData, DimensionsAndShape> _dimAndShapeProvider;

        /// <summary>
        /// Провайдер по вычислению габаритной формы и будущего местоположения для размещения проёма
        /// </summary>
        /// <param name="docH"></param>
        public OpeningInSimpleWallProvider(CoBimCoreManager docH)
        {
            _docH = docH;
            // Uses the general dimension provider rather than the plane-based one chosen for arc
            // walls.
            _dimAndShapeProvider = new DimAndShapeGeneralProvider(docH);
        }

        /// <inheritdoc />
        public OpeningCreationResult Provide(OpeningCreationData creationData)
        {
            // Null is what the caller sees on every failure.
            OpeningCreationResult openingCreationResult = null;
            // Both the insertion data and the pair are needed; the pair drives the symbol choice
            // and the insertion data the final point.
            if (creationData?.InsertionData != null 
                && creationData.Pair != null
                )
            {
                // Null here is allowed; the next steps fall back or skip.
                var dimAndShape = _dimAndShapeProvider.Provide(creationData);
                
                // The pair's CurrentElementForm stands in when no computed shape exists.
                var openingFamilySymbol
                    = CutDocumentManager.GetOpeningSymbolByOpeningPairOrShape(
                        _docH.DocH.Doc,
                        creationData.Pair,
                        dimAndShape?.Shape ?? creationData.Pair.CurrentElementForm);

                if (openingFamilySymbol != null)
                {
                    var instance = OpeningInserter.PlaceInstanceInstance(
                        _docH, creationData, openingFamilySymbol);

                    // A null instance ends the work without writing dimensions or building a
                    // result.
                    if (instance != null)
                    {
                        /// записываем значения реальных переметров в плагин
                        dimAndShape?.SetDimensions(instance);
                        
                        /// возвращаем исходную точку размещения после задания размеров
                        if (creationData.SetOriginalPointAfterDimensions)
                        {
                            // Regenerates after the dimensions are set and before the point is
                            // reassigned.
                            _docH.DocH.RegenerateDocument();
                            
                            // Non-column host data falls through to Identity, so the point is used
                            // unchanged, e.g. (0, 3, 1) stays (0, 3, 1).
                            var hostDatumTransform =
                                (creationData.InsertionData.HostDatum as StructuralColumnDatumInfo)
                                    ?.SymbolGeometryTransform ?? 
                                    Autodesk.Revit.DB.Transform.Identity;
                            (instance.Location as Autodesk.Revit.DB.LocationPoint).Point 
                                = hostDatumTransform.OfPoint(creationData.InsertionData.InsertionPoint);
                        }
                        
                        // Only the instance and the dimensions are recorded; exclude fields stay
                        // at defaults.
                        openingCreationResult = new OpeningCreationResult()
                        {
                            Instance = instance,
                            DimAndShape = dimAndShape
                        };
                    }
                }
            }
            return openingCreationResult;
        }
    }
}
