using Ac.ProgressBar;

namespace EvmeVik.Revit.Extentions.Utilities
{
    /// <summary>
    /// The tools' progress window: a title, a status and a comment line, and a bar that either
    /// counts steps (InitCounter, IncrementProgressCounter) or runs continuously (ProgressMargue).
    /// The Cancel button is shown on request; a press is read through WasTerminatedByUser.
    /// </summary>
    public static class ProgressUtilities
    {
        /// <summary>
        /// Shows the window again as it was (after Hide(false)).
        /// </summary>
        public static void Show()
        {
            Progress.Show(false);
        }

        /// <summary>
        /// Starts a new progress with this title.
        /// </summary>
        public static void Show(string title, bool showCancelButton = false)
        {
            Progress.Show(title, true);
            SetCancelButton(showCancelButton);
        }

        /// <summary>
        /// With reset the progress ends and the window closes; without it the window is only
        /// hidden, e.g. while a message is shown.
        /// </summary>
        public static void Hide(bool reset = true)
        {
            Progress.Hide(reset);
        }

        public static bool IsShown()
        {
            return Progress.IsShown;
        }

        public static bool WasTerminatedByUser()
        {
            return Progress.WasTerminatedByUser;
        }

        public static void SetStatus(string status)
        {
            Progress.SetStatus(status);
        }

        public static void SetComment(string comment, bool showCancelButton)
        {
            Progress.SetComment(comment);
            SetCancelButton(showCancelButton);
        }

        /// <summary>
        /// Makes the bar count count steps.
        /// </summary>
        public static void InitCounter(int count, bool showCancelButton = true)
        {
            Progress.ProgressInit(count);
            SetCancelButton(showCancelButton);
        }

        public static void IncrementProgressCounter(bool showCancelButton = true)
        {
            Progress.ProgressNext();
            SetCancelButton(showCancelButton);
        }

        public static void HideCancel()
        {
            Progress.HideCancelButton();
        }

        public static void ProgressMargue()
        {
            Progress.ProgressMargue();
        }

        private static void SetCancelButton(bool show)
        {
            if (show)
                Progress.ShowCancelButton();
            else
                Progress.HideCancelButton();
        }
    }
}
