/*
 * Round (1) or Rectangle (2) opening shape, each with a caption; an unset value, 0, matches
 * neither.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum OpeningShape
{
    [LocalizedAttribute("globalCaptionRound", "Round")]
    Round = 1,

    [LocalizedAttribute("globalCaptionRectangle", "Rectangle")]
    Rectangle = 2,
}
