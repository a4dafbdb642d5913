using System.Windows;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewInitiliazers
{
    /// <summary>
    /// Prepares a window before it is shown.
    /// </summary>
    public interface IViewInitializer
    {
        void InitializeView(Window view);
    }
}
