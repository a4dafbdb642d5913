/*
 * Binds the dialog to the given view model; OK runs its SaveCommand, which writes Config to the
 * repository and calls onSaved, and then closes the dialog.
 */
using System.Windows;
using System.Windows.Input;
using Ac.Gui.Controls;
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView;

namespace EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.View
{
    /// <summary>
    /// Dialog for the configuration paths. OK saves through the view model; F1 opens helpUrl.
    /// </summary>
    public partial class ConfigurePathsView : Window
    {
        private readonly ConfigurePathsViewModel _viewModel;
        private readonly string _helpUrl;

        public ConfigurePathsView(ConfigurePathsViewModel viewModel, string helpUrl)
        {
            _viewModel = viewModel;
            _helpUrl = helpUrl;
            InitializeComponent();
            DataContext = viewModel;
            // ApplicationCommands.Help carries the F1 gesture in WPF, so F1 anywhere in the window
            // opens the help link.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, (s, e) => HttpLinkLauncher.OpenLink(_helpUrl)));
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SaveCommand.Execute(null);
            // Setting DialogResult closes the window, and WPF allows it only when the window was
            // opened with ShowDialog.
            DialogResult = true;
        }
    }
}
