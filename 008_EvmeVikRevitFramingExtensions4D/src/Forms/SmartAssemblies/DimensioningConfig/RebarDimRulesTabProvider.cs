using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Tab "Dimensioning Rules" of the smart assemblies tree; the template keyed by its TAG shows it.
    /// </summary>
    public class RebarDimRulesTabProvider : TreeViewTabProviderBase
    {
        public RebarDimRulesTabProvider()
        {
            TAG = "RebarDimRules";
            DisplayName = "Dimensioning Rules";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\RebarDimRulesSide.png";
        }
    }
}
