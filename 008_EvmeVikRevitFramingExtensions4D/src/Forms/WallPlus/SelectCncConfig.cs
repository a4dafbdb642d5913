/*
 * A window that lists CNC configurations from a dummy repository and stores the chosen one as the
 * default when it closes. The constructor binds the configuration list and preselects the stored
 * default. Cancel only closes the window, and that close still runs the save in Window_Closing.
 */
using EvmeVik.Repository.Common;
using System.Windows;
using System.Windows.Controls;
using EvmeVik.Revit.FramingExtensions4D.Forms.CncExporter.DataClasses;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.WallPlus
{
    /// <summary>
    /// Interaction logic for SelectCncConfig.xaml
    /// </summary>
    public partial class SelectCncConfig : Window
    {
        public CncConfigRepositoryDummy Repo = new CncConfigRepositoryDummy();
        
        public SelectCncConfig()
        {
            // DataContext is set before InitializeComponent, so the XAML bindings resolve against
            // the configurations on first load.
            this.DataContext = Repo.Configurations;
            InitializeComponent();
            listView1.SelectedItem = Repo.GetDefaultConfig();
        }

        private void listView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // If nothing is selected, or the item is of another type, selected is null. The
                // exception that follows is swallowed and Persist is never reached.
                var selected = listView1.SelectedItem as DeserializedObjectFromFile<CncConfig>;
                Repo.DefaultConfigInfo.ConfigurationName = selected.Item.ConfigurationName;
                Repo.DefaultConfigInfo.Persist();
            }
            catch
            {

            }
            
        }
    }
}
