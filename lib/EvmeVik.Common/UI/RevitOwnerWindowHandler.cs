using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using IWin32Window = System.Windows.Forms.IWin32Window;

namespace EvmeVik.Common.UI
{
    /// <summary>
    /// Revit's main window as the owner of the tools' windows, so they stay in front of Revit and
    /// close with it.
    /// </summary>
    public class RevitOwnerWindowHandler : IWin32Window
    {
        public IntPtr Handle
        {
            get { return Process.GetCurrentProcess().MainWindowHandle; }
        }

        /// <summary>
        /// Makes Revit's main window the owner of the WPF window.
        /// </summary>
        public static void SetOwner(Window window)
        {
            new WindowInteropHelper(window).Owner = new RevitOwnerWindowHandler().Handle;
        }
    }
}
