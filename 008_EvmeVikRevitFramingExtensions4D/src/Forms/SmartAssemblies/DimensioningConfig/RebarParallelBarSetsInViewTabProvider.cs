using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Tab "Parallel Bar Sets in View" of the smart assemblies tree; the template keyed by its TAG shows it.
    /// </summary>
    public class RebarParallelBarSetsInViewTabProvider : TreeViewTabProviderBase
    {
        public RebarParallelBarSetsInViewTabProvider()
        {
            TAG = "RebarParallelBarSetsInView";
            DisplayName = "Parallel Bar Sets in View";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\RebarParallelBarSetsInViewSide.png";
        }
    }
}
