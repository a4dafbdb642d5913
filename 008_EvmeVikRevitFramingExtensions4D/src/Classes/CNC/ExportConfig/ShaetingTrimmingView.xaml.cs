/*
 * WPF code-behind whose only work is to build this user control from its XAML markup.
 */
using Autodesk.Revit.DB;
using System.Windows.Controls;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Interaction logic for ShaetingTrimmingView.xaml
    /// </summary>
    public partial class ShaetingTrimmingView : UserControl
    {
        public ShaetingTrimmingView()
        {
            // This method is generated from the XAML when the project is built.
            InitializeComponent();
        }
    }
}
