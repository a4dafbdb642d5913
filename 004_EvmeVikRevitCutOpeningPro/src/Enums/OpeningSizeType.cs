/*
 * Sizing either by applying the cut offset (0, the default) or by a predefined size (1), as the
 * captions say.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum OpeningSizeType
{
    [LocalizedAttribute("globalCaptionApplyCutOffset", "Apply cut offset")]
    ByOffset = 0,

    [LocalizedAttribute("globalCaptionPredefinedSize", "Predefined Size")]
    DefinedSize = 1,
}
