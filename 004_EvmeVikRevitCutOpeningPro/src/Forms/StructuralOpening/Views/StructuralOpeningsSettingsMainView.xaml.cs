/*
 * Connects the settings window to its view model. Bindings edit the view model's settings, and the
 * OK handler saves them before closing the window.
 */
using System.Windows;
using EvmeVik.Revit.CutOpeningPro.Forms.StructuralOpening.ViewModels;

namespace EvmeVik.Revit.CutOpeningPro.Forms.StructuralOpening.Views
{
    /// <summary>
    /// Dialog for the structural openings settings. OK saves through the view model.
    /// </summary>
    public partial class StructuralOpeningsSettingsMainView : Window
    {
        private readonly StructuralOpeningsSettingsMainViewModel _viewModel;

        public StructuralOpeningsSettingsMainView(StructuralOpeningsSettingsMainViewModel viewModel)
        {
            _viewModel = viewModel;
            InitializeComponent();
            DataContext = viewModel;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SaveCommand.Execute(null);
            // Setting DialogResult closes the window and makes ShowDialog return true. The save
            // runs first, so a caller sees the settings already stored.
            DialogResult = true;
        }
    }
}
