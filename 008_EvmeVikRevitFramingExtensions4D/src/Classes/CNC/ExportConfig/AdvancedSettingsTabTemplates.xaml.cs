using System.Windows;
using System.Windows.Controls;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Logica di interazione per AdvancedSettingsTabTemplates.xaml
    /// </summary>
    public partial class AdvancedSettingsTabTemplates : ResourceDictionary
    {
        /// <summary>
        /// Only the InitializeComponent call, which is not made here, would load the XAML content.
        /// This constructor leaves the dictionary empty.
        /// </summary>
        public AdvancedSettingsTabTemplates()
        {
        }
    }
}
