using System.Windows;
using System.Windows.Controls;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewInitiliazers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    /// <summary>
    /// The settings of the configuration shown in the tree, in a property grid.
    /// </summary>
    public class ConfigurationSettingsMainView : Window
    {
        public ConfigurationSettingsMainView(ConfigurationSettingsMainViewModel viewModel, IViewInitializer viewInitializer)
        {
            DataContext = viewModel;
            Title = "Configuration Settings";
            Width = 500;
            Height = 400;
            var host = new System.Windows.Forms.Integration.WindowsFormsHost
            {
                Child = new System.Windows.Forms.PropertyGrid { SelectedObject = viewModel.Settings }
            };
            Content = host;
            viewInitializer.InitializeView(this);
        }
    }
}
