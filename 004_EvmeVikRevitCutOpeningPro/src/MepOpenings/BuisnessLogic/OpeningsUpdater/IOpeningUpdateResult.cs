/*
 * Couples an ElementPair with the ElementChangeTypeResult of updating it; both are settable.
 */
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater;

public interface IOpeningUpdateResult
{
    ElementPair Pair { get; set; }

    ElementChangeTypeResult UpdateResult { get; set; }
}
