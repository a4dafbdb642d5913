/*
 * Plate settings tab that starts visible under the group name "PlatesDoubleTab", records its stud
 * type, and begins with an empty rule parameter collection for callers to fill.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Openings;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.WPFStyles.ObservableCollections;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.ViewModel
{
  public class PlatesDoubleTab : DoubleTabOpeningRuleParameterProviderBase
  {
    public PlatesDoubleTab(StudType studType)
    {
      IsVisible = true;
      GroupName = "PlatesDoubleTab";
      StudsType = studType;

      RuleParameters = new ObservableCollectionEx<RuleParameterExtended>();
    }
  }
}
