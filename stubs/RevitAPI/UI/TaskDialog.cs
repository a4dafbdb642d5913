// Stand-in for the Revit API: Revit's message dialog; here it writes the message. A dialog with
// buttons or command links takes the answers the host was given (RevitHost --answer), in order;
// with none left it is closed.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public class TaskDialog
    {
        /// <summary>The buttons the host was told the user presses, taken in order.</summary>
        internal static readonly Queue<TaskDialogResult> Answers = new Queue<TaskDialogResult>();

        private readonly string _title;
        private readonly List<string> _commandLinks = new List<string>();

        public TaskDialog(string title)
        {
            _title = title;
        }

        public string MainInstruction { get; set; }

        public void AddCommandLink(TaskDialogCommandLinkId id, string mainContent)
        {
            _commandLinks.Add(id + ": " + mainContent);
        }

        public TaskDialogResult Show()
        {
            Show(_title, MainInstruction);
            _commandLinks.ForEach(Console.WriteLine);
            return Answers.Count > 0 ? Answers.Dequeue() : TaskDialogResult.Close;
        }

        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine(title + ": " + mainInstruction);
            return TaskDialogResult.Close;
        }

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons)
        {
            Show(title, mainInstruction);
            return Answers.Count > 0 ? Answers.Dequeue() : TaskDialogResult.Close;
        }
    }
}
