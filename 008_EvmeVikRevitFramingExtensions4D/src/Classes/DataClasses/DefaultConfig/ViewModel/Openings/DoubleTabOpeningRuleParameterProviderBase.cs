using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.WPFStyles.ObservableCollections;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Openings
{
    /// <summary>
    /// A configuration page of rule parameters for one member role, under a group name; its
    /// parameters may hold further providers (the page's second tab).
    /// </summary>
    public abstract class DoubleTabOpeningRuleParameterProviderBase
    {
        public bool IsVisible { get; set; }

        public string GroupName { get; set; }

        public StudType StudsType { get; set; }

        public ObservableCollectionEx<RuleParameterExtended> RuleParameters { get; set; }
    }
}
