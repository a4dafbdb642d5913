using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Tab "Common Dimensioning in View" of the smart assemblies tree; the template keyed by its TAG shows it.
    /// </summary>
    public class HdCommonDimensioningInViewTabProvider : TreeViewTabProviderBase
    {
        public HdCommonDimensioningInViewTabProvider()
        {
            TAG = "HdCommonDimensioningInView";
            DisplayName = "Common Dimensioning in View";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\HdCommonDimensioningInViewSide.png";
        }
    }
}
