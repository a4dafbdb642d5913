/*
 * Lists four reference systems a calculation can use, each tagged with a caption key and English
 * text; numbering starts at 1, so the default value 0 names no member.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum CalculationSystem
{
    [LocalizedAttribute("globalCaptionCalculationSystemShared", "Shared")]
    Shared = 1,

    [LocalizedAttribute("globalCaptionCalculationSystemProject", "Project")]
    Project = 2,

    [LocalizedAttribute("globalCaptionCalculationSystemLevel", "Level")]
    Level = 3,

    [LocalizedAttribute("globalCaptionCalculationSystemLevelAbove", "Level Above")]
    LevelAbove = 4,
}
