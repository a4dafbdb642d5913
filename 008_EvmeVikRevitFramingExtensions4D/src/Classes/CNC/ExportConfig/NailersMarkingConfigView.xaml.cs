/*
 * WPF code-behind for a user control whose content is defined entirely in its XAML markup.
 */
using Autodesk.Revit.DB;
using System.Windows;
using System.Windows.Controls;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Interaction logic for NailersMarkingConfigView.xaml
    /// </summary>
    public partial class NailersMarkingConfigView : UserControl
    {
        public NailersMarkingConfigView()
        {
            // Loads the XAML and builds the control's element tree.
            InitializeComponent();
        }
    }
}
