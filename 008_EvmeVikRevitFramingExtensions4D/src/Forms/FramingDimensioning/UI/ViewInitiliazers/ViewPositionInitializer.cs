using System.Windows;
using EvmeVik.Common.UI;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewInitiliazers
{
    /// <summary>
    /// Owns the window by Revit's main window and opens it at the centre of it.
    /// </summary>
    public class ViewPositionInitializer : IViewInitializer
    {
        public void InitializeView(Window view)
        {
            RevitOwnerWindowHandler.SetOwner(view);
            view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
