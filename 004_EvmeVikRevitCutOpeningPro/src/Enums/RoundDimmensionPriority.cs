/*
 * The only member is Diameter, with value 1, so the default value 0 names no member.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum RoundDimmensionPriority
{
    [LocalizedAttribute("globalCaptionDiameter", "Diameter")]
    Diameter = 1,
}
