using System.Windows;

namespace EvmeVik.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// Edits up to three filters (the DataContext's Filter1..Filter3), each a filter by a
    /// parameter, a criteria, a value and the boolean operation joining it to the previous one.
    /// OK closes with true.
    /// </summary>
    public partial class ThreeFilterWindow : Window
    {
        public ThreeFilterWindow()
        {
            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
