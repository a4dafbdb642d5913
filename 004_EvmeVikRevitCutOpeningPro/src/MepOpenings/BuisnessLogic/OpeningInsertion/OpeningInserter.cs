#region Namespaces

using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils.CreateElementUtils;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Providers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion
{
    /// <summary>
    /// Places the opening of a pair: the insertion data is calculated first, and only valid data
    /// reaches the creation chain. Invalid data gives a result without an instance that carries
    /// the reason the data gave.
    /// </summary>
    public class OpeningInserter : IValueProvider<ElementPair, OpeningCreationResult>
    {
        private readonly CoBimCoreManager _docH;
        private readonly IValueProvider<ElementPair, IOpeningInsertionData> _insertionDataProvider;
        private readonly IOpeningCreationProvider _creationProvider;

        public OpeningInserter(CoBimCoreManager docH,
            IValueProvider<ElementPair, IOpeningInsertionData> insertionDataProvider,
            IOpeningCreationProvider creationProvider)
        {
            _docH = docH;
            _insertionDataProvider = insertionDataProvider;
            _creationProvider = creationProvider;
        }

        public OpeningCreationResult Provide(ElementPair item)
        {
            IOpeningInsertionData insertionData = _insertionDataProvider.Provide(item);
            if (insertionData == null || !insertionData.IsValid())
            {
                return new OpeningCreationResult
                {
                    CreationResultExcludeCategory = insertionData?.InsertionStatusCategory ?? Enums.ExcludeCategory.NotSupportedIntersection,
                    CreationResultExcludeReason = insertionData == null || insertionData.InsertionStatus == Enums.ExcludeReason.NotExcluded
                        ? Enums.ExcludeReason.IntersectionNotFoundForLocationLine
                        : insertionData.InsertionStatus
                };
            }
            return _creationProvider.Provide(new OpeningCreationData { InsertionData = insertionData, Pair = item });
        }

        /// <summary>
        /// A face-based opening on the insertion face at the insertion point, its width along the
        /// width vector on the host; the family type is activated first.
        /// </summary>
        public static FamilyInstance PlaceInstanceInstance(CoBimCoreManager docH, OpeningCreationData creationData, FamilySymbol symbol)
        {
            if (!symbol.IsActive)
            {
                symbol.Activate();
            }
            IOpeningInsertionData data = creationData.InsertionData;
            XYZ referenceDirection = data.WVonHost ?? XYZ.BasisX;
            return CreateFamilyInstanceUtils.NewFamilyInstance(docH.DocH.Doc, data.InsertionReference, data.InsertionPoint, referenceDirection, symbol);
        }
    }
}
