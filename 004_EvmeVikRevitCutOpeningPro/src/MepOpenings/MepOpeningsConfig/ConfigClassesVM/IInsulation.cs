/*
 * Insulation entry for a view model. It holds a thickness and its display text, the
 * ElementCategory it applies to, its offset, join and interference settings, and its selection and
 * notification flags.
 */
using EvmeVik.Revit.CutOpeningPro.Enums;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;

public interface IInsulation
{
    bool ShowNotificationCircle { get; set; }

    bool IsSelected { get; set; }

    bool IsSelectedCellEdited { get; set; }

    double Insulation { get; set; }

    string InsulationDisplay { get; set; }

    ElementCategory ElementCat { get; set; }

    OffsetJoinInterferenceSettingsVM OffsetJoinInterferenceSettings { get; set; }
}
