/*
 * Three calculation points numbered 1 to 3, each with a caption; because numbering starts at 1,
 * the default value 0 matches none of them.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum CalculationType
{
    [LocalizedAttribute("globalCaptionCalculationTypeBottom", "Bottom")]
    Bottom = 1,

    [LocalizedAttribute("globalCaptionCalculationTypeCenter", "Center")]
    Center = 2,

    [LocalizedAttribute("globalCaptionCalculationTypeTop", "Top")]
    Top = 3,

}
