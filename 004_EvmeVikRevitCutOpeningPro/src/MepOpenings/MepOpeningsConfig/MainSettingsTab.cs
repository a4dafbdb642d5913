/*
 * Tab provider for the main settings page of the cut opening configuration tree, with a localised
 * caption and a side image from the add-in assembly.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig
{
    using System.Windows.Controls;
    using Ac.Mui;
    using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
    using EvmeVik.Revit.MenuBuilder;
    using EvmeVik.Revit.WPFStyles.ObservableCollections;

    using ConfigTemplates;
    using EvmeVik.CollectionExtensions;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
    using EvmeVik.GlobalConstants.PrimitiveTypes;

    public class MainSettingsTab : TreeViewTabProviderBase
    {
        public MainSettingsTab()
        {
            TAG = "MainSettingsTab";
            DisplayName = Localization.GetString("globalCaptionMainSettings", "Main Settings");
            // Only the side image is set here; TabOutterToolTipImage is left as the base class
            // leaves it.
            TabOutterImage = "pack://application:,,,/" + "EvmeVik.Revit.CutOpeningPro;component" + "\\MepOpenings\\MepOpeningsConfig\\" + "Resources\\Images\\Side\\CutOpening284x160.png";
        }

        public void RefreshTabImages(ConfigurationVM settings)
        {
        }
    }
}
