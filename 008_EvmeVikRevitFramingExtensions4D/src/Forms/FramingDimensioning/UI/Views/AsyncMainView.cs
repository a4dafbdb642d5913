using System.Windows;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    /// <summary>
    /// The smart dimensions panel as a modeless window.
    /// </summary>
    public class AsyncMainView : Window
    {
        public AsyncMainView(AsyncMainViewModel viewModel)
        {
            Title = "Smart Dimensions";
            Width = 300;
            SizeToContent = SizeToContent.Height;
            Content = new AsyncView(viewModel);
        }
    }
}
