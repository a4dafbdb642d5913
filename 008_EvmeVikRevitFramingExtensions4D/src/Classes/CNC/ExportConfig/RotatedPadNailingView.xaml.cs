/*
 * WPF code-behind for a user control; construction just loads the markup that defines its content.
 */
using Autodesk.Revit.DB;
using System.Windows.Controls;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Interaction logic for RotatedPlatesNailingView.xaml
    /// </summary>
    public partial class RotatedPlatesNailingView : UserControl
    {
        public RotatedPlatesNailingView()
        {
            // Builds the control's elements from the XAML.
            InitializeComponent();
        }
    }
}
