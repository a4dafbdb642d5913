/*
 * Creates an opening instance for pairs that the creation chain routes here as simple floors,
 * ceilings or roofs. It asks DimAndShapeGeneralProvider for size and shape, chooses a family
 * symbol from the pair and that shape, places the instance, writes the dimensions into it and can
 * restore the computed insertion point. A null result covers all failures: missing input data or
 * pair, no matching symbol or no placed instance. The flow matches the wall and framing providers
 * step for step.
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
    internal class OpeningInSimpleFloorCeilingRoofProvider : IOpeningCreationProvider
    {
        #region Properties

        /// <summary>
        /// Собственный документ
        /// </summary>
        private CoBimCoreManager _docH;

        /// <summary>
        /// Провайдер по построению габаритной модели 
        /// для будущего размещения проёма во вкладке документа
        /// </summary>
        private IValueProvider<OpeningCreationData, DimensionsAndShape> _dimAndShapeProvider;
        #endregion

        #region Constructors

        /// <summary>
        /// Провайдер по вычислению габаритной формы и будущего местоположения для размещения проёма
        /// </summary>
        /// <param name="docH"></param>
        public OpeningInSimpleFloorCeilingRoofProvider(CoBimCoreManager docH)
        {
            _docH = docH;
            // The general dimension provider is shared in kind with the simple wall and structural
            // framing providers, but each provider keeps its own instance.
            _dimAndShapeProvider = new DimAndShapeGeneralProvider(docH);
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public OpeningCreationResult Provide(OpeningCreationData creationData)
        {
            // Remains null unless an instance is actually placed.
            OpeningCreationResult openingCreationResult = null;
            if (creationData?.InsertionData != null 
                && creationData.Pair != null
                )
            {
                // May give null; the symbol lookup then falls back to the pair's current form, and
                // writing dimensions is skipped.
                var dimAndShape = _dimAndShapeProvider.Provide(creationData);

                // The shape chosen here decides which opening family symbol is used, so a changed
                // shape can change the placed family.
                var openingFamilySymbol
                    = CutDocumentManager.GetOpeningSymbolByOpeningPairOrShape(
                        _docH.DocH.Doc, 
                        creationData.Pair, 
                        dimAndShape?.Shape ?? creationData.Pair.CurrentElementForm);

                // With no symbol for the pair and shape, nothing is placed and null is returned.
                if (openingFamilySymbol != null)
                {
                    var instance = OpeningInserter.PlaceInstanceInstance(
                        _docH, 
                        creationData,
                        openingFamilySymbol);

                    if (instance != null)
                    {
                        /// записываем значения реальных переметров в плагин
                        dimAndShape?.SetDimensions(instance);
                        
                        /// возвращаем исходную точку размещения после задания размеров
                        if (creationData.SetOriginalPointAfterDimensions)
                        {
                            // Regeneration comes after SetDimensions and before the location is
                            // overwritten, so the point is set last.
                            _docH.DocH.RegenerateDocument();
                            
                            // The transform is taken only when the host datum is
                            // StructuralColumnDatumInfo; otherwise Identity keeps InsertionPoint
                            // as it is, for example (5, 0, 2) stays (5, 0, 2).
                            var hostDatumTransform =
                                (creationData.InsertionData.HostDatum as StructuralColumnDatumInfo)
                                    ?.SymbolGeometryTransform ?? 
                                    Autodesk.Revit.DB.Transform.Identity;
                            (instance.Location as Autodesk.Revit.DB.LocationPoint).Point 
                                = hostDatumTransform.OfPoint(creationData.InsertionData.InsertionPoint);
                        }
                        
                        // Exclude category and reason are not set here and keep their defaults.
                        openingCreationResult = new OpeningCreationResult()
                        {
                            Instance = instance,
                            DimAndShape = dimAndShape
                        };
                    }
                }
            }
            // Null or a result holding the placed instance and the computed dimensions.
            return openingCreationResult;
        }

        #endregion
    }
}
