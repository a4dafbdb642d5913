/*
 * Reports whether the cutting element behind an opening has gone missing, using
 * BimParser.IsCuttingElementMissing from the shared CoBimCoreManager. A single opening whose
 * cutting element is missing yields Delete; a joined opening yields Unjoin as soon as one of its
 * sub-pairs has lost its cutting element. The returned list holds at most one entry and is empty
 * when nothing changed or when an exception was thrown.
 */
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Families;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.CuttingElementCheckers
{
    public class CuttingElementCheckChangeProvider : IChangesProvider, IChangesProviderGeneric<ElementPair,List<ElementChangeType>>
    {
        private CoBimCoreManager _coCore;

        public CuttingElementCheckChangeProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }

        public List<ElementChangeType> Provide(ElementPair item)
        {
            List<ElementChangeType> res = new List<ElementChangeType>();
            try
            {
                ElementChangeType state = ElementChangeType.None;
                if (item.IsJoined)
                {
                    foreach (ElementPair pair in item.SubElementPairs)
                    {
                        // CuttingElementNotFound is only an intermediate flag here: the next step
                        // turns it into Unjoin and stops the loop, so the caller never receives
                        // it.
                        state = _coCore.BimParser.IsCuttingElementMissing(pair.CuttingElement) ?
                            ElementChangeType.CuttingElementNotFound
                            :
                            ElementChangeType.None;
                        if (state != ElementChangeType.None)
                        {
                            state = ElementChangeType.Unjoin;
                            break;
                        }
                    }
                }
                else
                {
                    state = _coCore.BimParser.IsCuttingElementMissing(item.CuttingElement) ?
                        ElementChangeType.Delete
                        :
                        ElementChangeType.None;
                }
                if (state != ElementChangeType.None)
                {
                    res.Add(state);
                }
            }
            catch { }
            // Because failures are swallowed, an error reads the same as no change.
            return res;
        }
    }
}
