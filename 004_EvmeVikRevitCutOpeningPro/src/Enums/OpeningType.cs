/*
 * Three opening states numbered 0 to 2; New, at 0, is the default.
 */
namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum OpeningType
{
    New = 0,

    Added = 1,

    Exported = 2,
}
