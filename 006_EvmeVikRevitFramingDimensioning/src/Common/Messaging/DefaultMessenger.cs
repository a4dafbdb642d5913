/*
 * Shows messages and yes/no questions in Revit's task dialog.
 */
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.FramingDimensioning.Common.Messaging
{
    /// <summary>
    /// Shows messages in Revit's task dialog.
    /// </summary>
    public class DefaultMessenger : IMessenger
    {
        /// <summary>
        /// TaskDialog.Show takes the title first, so the caption goes before the text.
        /// </summary>
        public void ShowMessage(string text, string caption) => TaskDialog.Show(caption, text);

        public void ShowError(string text, string caption) => TaskDialog.Show(caption, text);

        /// <summary>
        /// Only the Yes button gives true; any other result counts as no.
        /// </summary>
        public bool AskQuestion(string text, string caption) =>
            TaskDialog.Show(caption, text, TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No) == TaskDialogResult.Yes;
    }
}
