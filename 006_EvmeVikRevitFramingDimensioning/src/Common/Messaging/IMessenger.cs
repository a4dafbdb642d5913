/*
 * Contract for user messages: notices, errors, and yes/no questions that return a bool.
 */
namespace EvmeVik.Revit.FramingDimensioning.Common.Messaging
{
    public interface IMessenger
    {
        void ShowMessage(string text, string caption);

        void ShowError(string text, string caption);

        bool AskQuestion(string text, string caption);
    }
}
