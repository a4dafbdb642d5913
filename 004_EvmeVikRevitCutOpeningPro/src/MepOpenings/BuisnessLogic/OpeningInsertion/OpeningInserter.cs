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
    /// the reason the data gave, and the pair is marked excluded with it, as the report's reader
    /// marks the pairs it leaves out. A pair whose cutting element the model lacks (a report read
    /// after the element was deleted) is not found in the model; an exported opening is placed
    /// from its stored data without it.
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
            IOpeningInsertionData insertionData = item.OpeningStatus != Enums.OpeningType.Exported && _docH.BimParser.IsCuttingElementMissing(item.CuttingElement)
                ? new OpeningInsertionData { InsertionStatusCategory = Enums.ExcludeCategory.NotFoundInModel, InsertionStatus = Enums.ExcludeReason.CuttingElementNotFound }
                : _insertionDataProvider.Provide(item);
            if (insertionData == null || !insertionData.IsValid())
            {
                item.ExcludeCategory = insertionData?.InsertionStatusCategory ?? Enums.ExcludeCategory.NotSupportedIntersection;
                item.ExcludeReason = insertionData == null || insertionData.InsertionStatus == Enums.ExcludeReason.NotExcluded
                    ? Enums.ExcludeReason.IntersectionNotFoundForLocationLine
                    : insertionData.InsertionStatus;
                return new OpeningCreationResult { CreationResultExcludeCategory = item.ExcludeCategory, CreationResultExcludeReason = item.ExcludeReason };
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
