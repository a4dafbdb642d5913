using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Tab "Openings" of the smart assemblies tree; the template keyed by its TAG shows it.
    /// </summary>
    public class OpeningsTabProvider : TreeViewTabProviderBase
    {
        public OpeningsTabProvider()
        {
            TAG = "Openings";
            DisplayName = "Openings";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\OpeningsSide.png";
        }
    }
}
