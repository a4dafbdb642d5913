/*
 * Tab provider for the join openings page of the cut opening configuration tree, with a localised
 * caption and images taken from the add-in assembly.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig
{
    using Ac.Mui;
    using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
    using EvmeVik.Revit.MenuBuilder;

    using ConfigTemplates;

    using EvmeVik.CollectionExtensions;
    using EvmeVik.GlobalConstants.PrimitiveTypes;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;

    public class JoinOpeningsTab : TreeViewTabProviderBase
    {
        public JoinOpeningsTab()
        {
            TAG = "JoinOpeningsTab";
            // The second argument is the English caption, passed alongside the resource key.
            DisplayName = Localization.GetString("globalCaptionJoinOpenings", "Join Openings");
            // The side image and the tooltip image share one JoinAndOffset picture name, under the
            // Side and ToolTips folders.
            TabOutterImage = "pack://application:,,,/" + "EvmeVik.Revit.CutOpeningPro;component" + "/MepOpenings/MepOpeningsConfig/" + "Resources/Images/Side/JoinAndOffset.png";
            TabOutterToolTipImage = "pack://application:,,,/" + "EvmeVik.Revit.CutOpeningPro;component" + "/MepOpenings/MepOpeningsConfig/" + "Resources/Images/ToolTips/JoinAndOffsetToolTip.png";
        }

        public void RefreshTabImages(ConfigurationVM settings)
        {
        }
    }
}
