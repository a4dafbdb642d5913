/*
 * Reports ChangedOpeningType when the family-and-type name recorded on the pair is not blank and
 * differs from the name read now from the opening element. A blank recorded name skips the check,
 * and an exception gives an empty list.
 */
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using System.Collections.Generic;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.TypeChanges
{
    public class FamilyTypeChangeProvider : IChangesProvider,
                                            IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
    {
        private CoBimCoreManager _docH;

        public FamilyTypeChangeProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public List<ElementChangeType> Provide(ElementPair item)
        {
            List<ElementChangeType> changeTypes = new List<ElementChangeType>();
            try
            {
                // The check is skipped for a null or whitespace recorded name, so pairs without
                // one never report a type change.
                if (!string.IsNullOrWhiteSpace(item.FamilyAndType) && item.FamilyAndType != ElementInfoUtils.GetFamilyAndTypeName(item.oElement, true))
                {
                    changeTypes.Add(ElementChangeType.ChangedOpeningType);
                }
            }
            catch { }
            return changeTypes;
        }
    }
}
