/*
 * Chooses between Openings (0, the default) and Dampers (1) as the category worked on.
 */
namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum WorkWithCategoryType
{
    Openings = 0,
    Dampers = 1,
}
