/*
 * WPF code-behind that builds a user control from its XAML markup.
 */
using Autodesk.Revit.DB;
using System;
using System.Windows.Controls;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Interaction logic for SheatingNailingView.xaml
    /// </summary>
    public partial class SheatingNailingView : UserControl
    {
        public SheatingNailingView()
        {
            // An exception from loading the markup is caught and dropped, so construction still
            // succeeds with whatever content loaded.
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }
    }
}
