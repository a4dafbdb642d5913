namespace Ac.Gui
{
    /// <summary>
    /// A button of an extended message box: the id the box returns when it is pressed, and its
    /// caption ("_" marks the access key, as in WPF).
    /// </summary>
    public class MessageBoxExButton
    {
        public MessageBoxExButton(string id, string caption)
        {
            Id = id;
            Caption = caption;
        }

        public string Id { get; private set; }

        public string Caption { get; private set; }
    }
}
