using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace EvmeVik.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls
{
    /// <summary>
    /// The main window of the running program as the owner of a modeless form, so the form stays
    /// in front of it.
    /// </summary>
    public class FormWrapper : IWin32Window
    {
        public FormWrapper()
        {
            Handle = Process.GetCurrentProcess().MainWindowHandle;
        }

        public IntPtr Handle { get; private set; }
    }
}
