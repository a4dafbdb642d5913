/*
 * WPF code-behind that only loads the XAML markup defining this user control.
 */
using Autodesk.Revit.DB;
using System.Windows.Controls;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Interaction logic for PadsNailingView.xaml
    /// </summary>
    public partial class PadsNailingView : UserControl
    {
        public PadsNailingView()
        {
            // Named elements from the XAML exist only after this call.
            InitializeComponent();
        }
    }
}
