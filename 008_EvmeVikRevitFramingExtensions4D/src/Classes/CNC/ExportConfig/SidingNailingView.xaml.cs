/*
 * WPF code-behind that only loads the XAML markup defining this user control.
 */
using Autodesk.Revit.DB;
using System.Windows.Controls;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Interaction logic for SidingNailingView.xaml
    /// </summary>
    public partial class SidingNailingView : UserControl
    {
        public SidingNailingView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
