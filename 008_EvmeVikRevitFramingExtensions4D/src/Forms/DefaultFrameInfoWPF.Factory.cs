using System.Linq;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Vertical;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.WPFStyles.ObservableCollections;

namespace EvmeVik.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// What the framing configuration window edits for one configuration: the tree of settings
    /// pages (TreeTabs) and the pages it keeps at hand.
    /// </summary>
    public partial class DefaultFrameInfoWPF
    {
        private readonly TypesFilter _typesFilter;
        private readonly FrameHostType _frameType;
        private ObservableCollectionEx<NameIRuleParameterProviderExtended> treeTabs = new ObservableCollectionEx<NameIRuleParameterProviderExtended>();
        private IMultiConfigController _formMultiConfigController;
        private CommonFramingSettingsVM commonSettingsVM;
        private NoggingBlockVm _horAdditionalElementInfoVM;
        private TotalFrame _frame;
        private AdditionalElementCreateData _additionlElementInfo;
        private int _mode;
        private VerAdditionalElementVM _verAdditionalElementInfoVM;
        private AdditionalVerticalInfo _additionlVertElementInfo;

        /// <summary>
        /// The pages of a configuration or a frame: the tree starts with the common settings page,
        /// which edits the given settings in place.
        /// </summary>
        public static DefaultFrameInfoWPF Create(CommonWallFrameInfo commonSettings, FrameHostType ft, TypesFilter typesFilter)
        {
            var wpf = new DefaultFrameInfoWPF(ft, typesFilter);
            var node = wpf.TreeInfo.CommonSettings;
            wpf.CommonSettingsVm = new CommonFramingSettingsVM(commonSettings) { TAG = node.TAG, DisplayName = node.DisplayName };
            wpf.TreeTabs.Add(new NameIRuleParameterProviderExtended
            {
                TAG = node.TAG,
                Name = node.DisplayName,
                ImageResourceName = node.ResourceImage,
                RuleParamProvider = new ObservableCollectionEx<IRuleParameterExtendedProvider> { wpf.CommonSettingsVm },
            });
            return wpf;
        }

        /// <summary>
        /// Sets the choice rows of a join page (its end type) of the given group, or of no group,
        /// to their own value again, so the page's change handler sets the dependent rows for the
        /// value as it stands.
        /// </summary>
        public static void ReTriggerFrameJoinBeamTypes(ObservableCollectionEx<RuleParameterExtended> ruleParameters, string groupName)
        {
            foreach (var rp in ruleParameters.Where(x => x.KeyValues != null && x.KeyValues.Count > 0
                                                         && (string.IsNullOrEmpty(x.Group) || x.Group == groupName)).ToList())
            {
                rp.ValueString = rp.ValueString;
            }
        }
    }
}
