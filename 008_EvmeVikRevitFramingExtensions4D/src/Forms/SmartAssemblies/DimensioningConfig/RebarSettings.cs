namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Rebar dimensioning settings, one group per rebar tab of the tree.
    /// </summary>
    public class RebarSettings
    {
        public SmartAssembliesSettingsGroup ParallelToViewPlane { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup PerpendicularToViewPlane { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup ParallelBarSetsInView { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup SingleBarInView { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup CommonDimensioningInView { get; set; } = new SmartAssembliesSettingsGroup();
    }
}
