/*
 * Reports ChangeForm when the shape the parser's shape provider computes for the opening differs
 * from the form recorded on the pair as CurrentElementForm. A pair with no current element, or a
 * call that throws, gives an empty list.
 */
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using System.Collections.Generic;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ShapeChanges
{
    public class ShapeChangeProvider : IChangesProvider,
                                       IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
    {
        private CoBimCoreManager _coCore;

        public ShapeChangeProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }

        public List<ElementChangeType> Provide(ElementPair item)
        {
            List<ElementChangeType> changeTypes = new List<ElementChangeType>();
            try
            {
                if (item.oElement != null)
                {
                    var shape = _coCore.BimParser.ShapeByOpeningProvider.Provide(item);
                    if (item.CurrentElementForm != shape)
                    {
                        changeTypes.Add(ElementChangeType.ChangeForm);
                    }
                }
            }
            catch { }

            return changeTypes;
        }
    }
}
