using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Tab "Parallel and Perpendicular" of the smart assemblies tree; the template keyed by its TAG shows it.
    /// </summary>
    public class RebarParallelAndPerpendicularTabProvider : TreeViewTabProviderBase
    {
        public RebarParallelAndPerpendicularTabProvider()
        {
            TAG = "RebarParallelAndPerpendicular";
            DisplayName = "Parallel and Perpendicular";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\RebarParallelAndPerpendicularSide.png";
        }
    }
}
