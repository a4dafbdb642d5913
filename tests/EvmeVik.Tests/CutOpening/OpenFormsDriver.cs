using System;
using System.Linq;
using System.Windows.Forms;

namespace EvmeVik.Tests.CutOpening
{
    /// <summary>
    /// While a job waits on a modal WinForms window (a form or a message box) on the test thread,
    /// a timer on that thread hands each open form to act, which answers it (and returns true) or
    /// leaves it (false); message boxes nobody answers are closed, so no dialog blocks a test.
    /// </summary>
    internal sealed class OpenFormsDriver : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 100 };

        public OpenFormsDriver(Func<Form, bool> act = null)
        {
            _timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.Modal).ToList())
                {
                    if (act != null && act(form))
                        return;
                    if (form.GetType().Name == "MessageBoxForm")
                        form.Close();
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
