/*
 * Which rectangle dimension has priority: Both (1), Height (2) or Width (3). The default value 0
 * names none of them.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum RecDimmensionPriority
{
    [LocalizedAttribute("globalCaptionBoth", "Both")]
    Both = 1,

    [LocalizedAttribute("globalCaptionHeight", "Height")]
    Height = 2,

    [LocalizedAttribute("globalCaptionWidth", "Width")]
    Width = 3,
}
