namespace EvmeVik.Revit.FramingDimensioning.Common.Messaging
{
    /// <summary>
    /// Shows nothing, for batch runs; every question is answered no.
    /// </summary>
    public class EmptyMessenger : IMessenger
    {
        public void ShowMessage(string text, string caption)
        {
        }

        public void ShowError(string text, string caption)
        {
        }

        public bool AskQuestion(string text, string caption) => false;
    }
}
