/*
 * Sizes an opening from Nominal (1) or Outer (2) dimensions, as the captions say; the default
 * value 0 names neither.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum OpeningSizeBy
{
    [LocalizedAttribute("globalCaptionNominal", "Nominal")]
    Nominal = 1,

    [LocalizedAttribute("globalCaptionOuter", "Outer")]
    Outer = 2,
}
