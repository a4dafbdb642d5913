/*
 * Picks the IInsulation that fits a pair for a given Global.PerformAction, and exposes a
 * notification flag.
 */
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;

public interface IInsulationsCollection
{
    bool ShowNotificationCircle { get; set; }

    IInsulation GetApropriateInsulation(ElementPair cutElement, Global.PerformAction action);
}
