using System.Windows.Forms;

namespace EvmeVik.Utilities
{
    public static class FormUtilities
    {
        /// <summary>
        /// When a form with this name is open, restores it if minimized, brings it to the front and
        /// returns true; otherwise returns false.
        /// </summary>
        public static bool CheckIfFormIsAlreadyOpenAndBringToFron(string formName)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Name == formName)
                {
                    if (form.WindowState == FormWindowState.Minimized)
                    {
                        form.WindowState = FormWindowState.Normal;
                    }
                    form.BringToFront();
                    form.Activate();
                    return true;
                }
            }
            return false;
        }
    }
}
