/*
 * Three work modes numbered 0 to 2; Insert, the first, is the default value.
 */
namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum WorkMode
{
    Insert,
    Revision,
    UpdateFromXmlImport,
}
