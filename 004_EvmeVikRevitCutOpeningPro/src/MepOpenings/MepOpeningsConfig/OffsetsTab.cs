/*
 * Tab provider for the offsets page of the cut opening configuration tree; its caption and both
 * image paths are supplied by the caller.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig
{
    using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
    using EvmeVik.Revit.MenuBuilder;

    using ConfigTemplates;

    using EvmeVik.CollectionExtensions;
    using EvmeVik.GlobalConstants.PrimitiveTypes;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;

    public class OffsetsTab : TreeViewTabProviderBase
    {
        /// <summary>
        /// Only TAG is fixed; the other three values are stored as passed, with no checks.
        /// </summary>
        public OffsetsTab(string tabOutterImage, string displayName, string tabOuterToolTipImage)
        {
            TAG = "OffsetsTab";
            DisplayName = displayName;
            TabOutterImage = tabOutterImage;
            TabOutterToolTipImage = tabOuterToolTipImage;
        }

        public void RefreshTabImages(ConfigurationVM settings)
        {
        }
    }
}
