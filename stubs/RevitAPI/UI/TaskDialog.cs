// Stand-in for the Revit API: Revit's message dialog; here it writes the message and answers Close.
using System;

namespace Autodesk.Revit.UI
{
    public class TaskDialog
    {
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine(title + ": " + mainInstruction);
            return TaskDialogResult.Close;
        }

        /// <summary>Writes the message; nobody answers here, so it gives Close.</summary>
        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) => Show(title, mainInstruction);
    }
}
