/*
 * Creates an opening instance for pairs that the creation chain routes here as arc walls. It
 * computes size and shape, picks an opening family symbol for the pair and shape, places the
 * instance with OpeningInserter.PlaceInstanceInstance, writes the dimensions into it and, if
 * asked, moves it back to the computed insertion point. Any missing step yields null instead of a
 * result. The method body matches the other creation providers; only the dimension and shape
 * provider differs.
 */
#region Namespaces

using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using Autodesk.Revit.DB;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Providers
{
    /// <summary>
    /// Провайдер расчета проёма для кривых и арок
    /// </summary>
    internal class OpeningInArcWallProvider : IOpeningCreationProvider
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
        /// Провайдер расчета проёма для кривых и арок
        /// </summary>
        /// <param name="docH">Собственный документ</param>
        public OpeningInArcWallProvider(CoBimCoreManager docH)
        {
            _docH = docH;
            // Arc walls get the plane-based dimension provider, while the other creation providers
            // use DimAndShapeGeneralProvider.
            _dimAndShapeProvider = new DimAndShapeInArcWallByPlanesProvider(_docH);
        }

        /// <inheritdoc />
        public OpeningCreationResult Provide(OpeningCreationData creationData)
        {
            // Stays null on every failure path: missing input, no symbol or no placed instance.
            OpeningCreationResult openingCreationResult = null;
            if (creationData?.InsertionData != null 
                && creationData.Pair != null
                )
            {
                // The dimension provider receives the whole creation data, and its result may be
                // null; later steps use it only through null-conditional access.
                var dimAndShape = _dimAndShapeProvider.Provide(creationData);

                // If no shape was computed, the pair's CurrentElementForm picks the symbol
                // instead.
                var openingFamilySymbol
                    = CutDocumentManager.GetOpeningSymbolByOpeningPairOrShape(
                        _docH.DocH.Doc,
                        creationData.Pair,
                        dimAndShape?.Shape ?? creationData.Pair.CurrentElementForm);
                
                if (openingFamilySymbol != null)
                {
                    var instance = OpeningInserter.PlaceInstanceInstance(
                        _docH, creationData, openingFamilySymbol);

                    if (instance != null)
                    {
                        /// записываем значения реальных переметров в плагин
                        dimAndShape?.SetDimensions(instance);
                        
                        /// возвращаем исходную точку размещения после задания размеров
                        if (creationData.SetOriginalPointAfterDimensions)
                        {
                            // The document is regenerated after the dimension parameters are
                            // written and before the location point is set again.
                            _docH.DocH.RegenerateDocument();
                            
                            // Only a structural column host datum supplies a transform; for any
                            // other host Identity leaves the point unchanged, so (1, 2, 3) stays
                            // (1, 2, 3).
                            var hostDatumTransform =
                                (creationData.InsertionData.HostDatum as StructuralColumnDatumInfo)
                                    ?.SymbolGeometryTransform ?? 
                                    Transform.Identity;
                            (instance.Location as LocationPoint).Point 
                                = hostDatumTransform.OfPoint(creationData.InsertionData.InsertionPoint);
                        }
                        
                        // Only Instance and DimAndShape are filled; the exclude fields keep their
                        // default values.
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
