using System;
using System.Windows.Forms;

namespace Ac.Gui.Forms
{
    /// <summary>
    /// Shows an exception to the user: its messages, inner ones included, and the details below.
    /// </summary>
    public static class ExceptionHandler
    {
        public static void Show(Exception exception)
        {
            if (exception == null)
                return;
            MessageBox.Show(GetText(exception), exception.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static string GetText(Exception exception)
        {
            string text = "";
            for (var e = exception; e != null; e = e.InnerException)
                text += e.Message + Environment.NewLine;
            return text + Environment.NewLine + exception;
        }
    }
}
