using System.Windows.Forms;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.Extentions.Utilities
{
    public static class MessageBoxUtilities
    {
        /// <summary>
        /// Shows an OK message under the component's name. With hideProgress the progress window
        /// is hidden first, so the message is not covered; with showProgressAfter it comes back
        /// once the message is closed.
        /// </summary>
        public static void ShowMessage1(string message, MessageBoxIcon icon, bool hideProgress = false, bool showProgressAfter = false)
        {
            bool progressWasShown = ProgressUtilities.IsShown();
            if (hideProgress && progressWasShown)
                ProgressUtilities.Hide(false);
            MessageBox.Show(message, ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, icon);
            if (hideProgress && showProgressAfter && progressWasShown)
                ProgressUtilities.Show();
        }
    }
}
