using System.ComponentModel;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Visibility settings of the main element; the tree window hooks SettingsChangeed to the
    /// group's own changes.
    /// </summary>
    public class VisibilitySettings : SmartAssembliesSettingsGroup
    {
        public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
