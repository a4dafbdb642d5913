/*
 * Outcome of updating an opening, held in IOpeningUpdateResult.UpdateResult; None, at 0, is the
 * default.
 */
namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum ElementChangeTypeResult
{
    None,
    Inserted,
    Updated,
    Unjoined,
    FailedToChangeType
}
