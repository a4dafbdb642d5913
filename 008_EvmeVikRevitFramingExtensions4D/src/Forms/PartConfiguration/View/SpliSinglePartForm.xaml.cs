using System.Windows;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View
{
    /// <summary>
    /// Modeless window of the single part split: the placement direction of horizontal sheets.
    /// SplitSingleVM is its data context.
    /// </summary>
    public partial class SpliSinglePartForm : Window
    {
        public SpliSinglePartForm()
        {
            InitializeComponent();
        }
    }
}
