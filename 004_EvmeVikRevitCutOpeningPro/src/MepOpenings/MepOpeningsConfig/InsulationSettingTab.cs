/*
 * Tab provider for the insulation settings page of the cut opening configuration tree; its caption
 * and both images come from the caller.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig
{
    using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
    using EvmeVik.Revit.MenuBuilder;

    using ConfigTemplates;

    using EvmeVik.CollectionExtensions;
    using EvmeVik.GlobalConstants.PrimitiveTypes;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;

    public class InsulationSettingTab : TreeViewTabProviderBase
    {
        /// <summary>
        /// TAG is fixed, while DisplayName and the two image paths are stored exactly as passed.
        /// </summary>
        public InsulationSettingTab(string tabOutterImage, string displayName, string tabOuterToolTipImage)
        {
            TAG = "InsulationSettingTab";
            DisplayName = displayName;
            TabOutterImage = tabOutterImage;
            TabOutterToolTipImage = tabOuterToolTipImage;
        }

        public void RefreshTabImages(ConfigurationVM settings)
        {
        }
    }
}
