using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Tab "Single Bar in View" of the smart assemblies tree; the template keyed by its TAG shows it.
    /// </summary>
    public class RebarSingleBarInViewTabProvider : TreeViewTabProviderBase
    {
        public RebarSingleBarInViewTabProvider()
        {
            TAG = "RebarSingleBarInView";
            DisplayName = "Single Bar in View";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\RebarSingleBarInViewSide.png";
        }
    }
}
