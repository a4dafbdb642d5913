using System.Windows;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewInitiliazers
{
    /// <summary>
    /// Opens the window at the centre of the screen.
    /// </summary>
    public class CenterScreenViewPositionInitalizer : IViewInitializer
    {
        public void InitializeView(Window view)
        {
            view.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
