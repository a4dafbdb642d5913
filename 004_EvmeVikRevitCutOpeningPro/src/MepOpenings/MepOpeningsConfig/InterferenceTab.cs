/*
 * Tab provider for the interference check page of the cut opening configuration tree, with a
 * localised caption and images loaded from the add-in assembly.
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

    public class InterferenceTab : TreeViewTabProviderBase
    {
        public InterferenceTab()
        {
            TAG = "InterferenceTab";
            // Localization.GetString is called with a resource key and, as its second argument,
            // the English caption.
            DisplayName = Localization.GetString("globalCaptionInterferenceCheck", "Interference Check");
            // These pack URIs address images that are compiled as resources into the
            // EvmeVik.Revit.CutOpeningPro assembly.
            TabOutterImage = "pack://application:,,,/" + "EvmeVik.Revit.CutOpeningPro;component" + "/MepOpenings/MepOpeningsConfig/" + "Resources/Images/Side/InterferenceCheck.png";
            TabOutterToolTipImage = "pack://application:,,,/" + "EvmeVik.Revit.CutOpeningPro;component" + "/MepOpenings/MepOpeningsConfig/" + "Resources/Images/ToolTips/InterferenceCheckToolTip.png";
        }

        public void RefreshTabImages(ConfigurationVM settings)
        {
        }
    }
}
