/*
 * WPF user control code-behind that adds no behavior beyond loading its layout from the matching
 * XAML markup.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Services.Parameters.AssemblyDimensions {
    using System.Windows;
    
    
    /// <summary>
    /// Interaction logic for CalculateAssemblyDimensionsSettings.xaml
    /// </summary>
    public partial class CalculateAssemblyDimensionsSettings : System.Windows.Controls.UserControl {
        
        public CalculateAssemblyDimensionsSettings() {
            // Builds the control's visual tree from the XAML, so named elements exist only after
            // this call.
            InitializeComponent();
        }
    }
}
