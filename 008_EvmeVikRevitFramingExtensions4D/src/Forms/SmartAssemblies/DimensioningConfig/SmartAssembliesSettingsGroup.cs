using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// A group of smart assembly settings shown on one tab; the tree window listens to its changes
    /// to refresh the tab pictures.
    /// </summary>
    public class SmartAssembliesSettingsGroup : BindableBase
    {
    }
}
