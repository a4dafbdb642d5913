using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Tab "Split on Equality" of the smart assemblies tree; the template keyed by its TAG shows it.
    /// </summary>
    public class HmSlitOnEqualityTabProvider : TreeViewTabProviderBase
    {
        public HmSlitOnEqualityTabProvider()
        {
            TAG = "HmSlitOnEquality";
            DisplayName = "Split on Equality";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\HmSlitOnEqualitySide.png";
        }
    }
}
