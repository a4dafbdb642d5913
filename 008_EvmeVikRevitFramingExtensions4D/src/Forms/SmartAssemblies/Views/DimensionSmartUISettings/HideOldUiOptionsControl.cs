using System.Windows.Controls;
using System.Windows.Data;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Views.DimensionSmartUISettings
{
    /// <summary>
    /// The "hide old UI options" check box of the smart assemblies configuration window, bound to
    /// HideOldUiOptions of the setup in DataContext.
    /// </summary>
    public class HideOldUiOptionsControl : UserControl
    {
        public HideOldUiOptionsControl()
        {
            var checkBox = new CheckBox { Content = "Hide old UI options", Margin = new System.Windows.Thickness(5) };
            checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(SmartAssembliesSettingsVM.HideOldUiOptions)));
            Content = checkBox;
        }
    }
}
