/*
 * WPF code-behind for a user control built entirely from its XAML markup.
 */
using Autodesk.Revit.DB;
using System.Windows.Controls;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Interaction logic for SidingTrimmingView.xaml
    /// </summary>
    public partial class SidingTrimmingView : UserControl
    {
        public SidingTrimmingView()
        {
            // Named elements from the XAML become usable after this call.
            InitializeComponent();
        }
    }
}
