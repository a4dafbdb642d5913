using System;
using System.Windows.Forms;

namespace Ac.ProgressBar
{
    /// <summary>
    /// One progress window for the whole add-in, driven from the thread that runs the command.
    /// Each call pumps the window's messages, so the Cancel button is heard between steps; a press
    /// sets WasTerminatedByUser, which long jobs poll to stop.
    /// </summary>
    public static class Progress
    {
        private static ProgressForm _form;
        private static string _title = "";
        private static bool _showCancelButton;

        /// <summary>
        /// True from Show until Hide.
        /// </summary>
        public static bool IsShown { get; private set; }

        /// <summary>
        /// Set when the user presses Cancel (callers may also set it); cleared when a new progress
        /// starts.
        /// </summary>
        public static bool WasTerminatedByUser { get; set; }

        /// <summary>
        /// Starts a new progress with this title.
        /// </summary>
        public static void Show(string title)
        {
            Show(title, true);
        }

        /// <summary>
        /// Shows the window with this title. With reset, a new progress starts: the texts, the bar,
        /// the Cancel button and WasTerminatedByUser are cleared. Without it, a window hidden by
        /// Hide(false) comes back as it was.
        /// </summary>
        public static void Show(string title, bool reset)
        {
            _title = title ?? "";
            Show(reset);
        }

        /// <summary>
        /// Shows the window with the current title; see Show(string, bool) for reset.
        /// </summary>
        public static void Show(bool reset)
        {
            if (reset)
            {
                WasTerminatedByUser = false;
                _showCancelButton = false;
            }
            if (_form == null || _form.IsDisposed)
            {
                _form = new ProgressForm();
                _form.CancelClicked += (s, e) => WasTerminatedByUser = true;
            }
            if (reset)
            {
                _form.labelStatus.Text = "";
                _form.labelComment.Text = "";
                _form.progressBar.Style = ProgressBarStyle.Continuous;
                _form.progressBar.Value = 0;
            }
            _form.Text = _title;
            _form.buttonCancel.Visible = _showCancelButton;
            if (!_form.Visible)
                _form.Show();
            IsShown = true;
            Refresh();
        }

        /// <summary>
        /// Ends the progress and closes the window.
        /// </summary>
        public static void Hide()
        {
            Hide(true);
        }

        /// <summary>
        /// Hides the window. With reset the progress ends (IsShown turns false and the window is
        /// closed); without it the window is only hidden, for example while a dialog is open, and
        /// Show(false) brings it back as it was.
        /// </summary>
        public static void Hide(bool reset)
        {
            if (_form != null && !_form.IsDisposed)
            {
                if (reset)
                {
                    _form.Close();
                    _form.Dispose();
                    _form = null;
                }
                else
                {
                    _form.Hide();
                }
            }
            if (reset)
                IsShown = false;
        }

        public static void SetTitle(string title)
        {
            _title = title ?? "";
            if (_form != null && !_form.IsDisposed)
                _form.Text = _title;
            Refresh();
        }

        public static void SetStatus(string status)
        {
            if (_form != null && !_form.IsDisposed)
                _form.labelStatus.Text = status ?? "";
            Refresh();
        }

        public static void SetComment(string comment)
        {
            if (_form != null && !_form.IsDisposed)
                _form.labelComment.Text = comment ?? "";
            Refresh();
        }

        public static void ShowCancelButton()
        {
            SetCancelButton(true);
        }

        public static void HideCancelButton()
        {
            SetCancelButton(false);
        }

        /// <summary>
        /// Makes the bar run continuously, for work whose length is not known.
        /// </summary>
        public static void ProgressMargue()
        {
            if (_form != null && !_form.IsDisposed)
                _form.progressBar.Style = ProgressBarStyle.Marquee;
            Refresh();
        }

        /// <summary>
        /// Makes the bar count steps from 0 to count.
        /// </summary>
        public static void ProgressInit(int count)
        {
            if (_form != null && !_form.IsDisposed)
            {
                _form.progressBar.Style = ProgressBarStyle.Continuous;
                _form.progressBar.Minimum = 0;
                _form.progressBar.Maximum = Math.Max(count, 0);
                _form.progressBar.Value = 0;
            }
            Refresh();
        }

        /// <summary>
        /// Advances the bar by one step, stopping at its maximum.
        /// </summary>
        public static void ProgressNext()
        {
            if (_form != null && !_form.IsDisposed && _form.progressBar.Value < _form.progressBar.Maximum)
                _form.progressBar.Value++;
            Refresh();
        }

        private static void SetCancelButton(bool visible)
        {
            _showCancelButton = visible;
            if (_form != null && !_form.IsDisposed)
                _form.buttonCancel.Visible = visible;
            Refresh();
        }

        private static void Refresh()
        {
            if (_form != null && !_form.IsDisposed && _form.Visible)
            {
                _form.Refresh();
                Application.DoEvents();
            }
        }
    }
}
