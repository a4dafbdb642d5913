using System.Collections.Generic;
using System.Windows.Forms;

namespace Ac.Gui
{
    /// <summary>
    /// What an extended message box shows: its owner, title, text, icon and buttons, and an
    /// optional check box whose value the box writes back to OptionCheckValue.
    /// </summary>
    public class MessageBoxExInfo
    {
        public IWin32Window FormOwner { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public MessageBoxExIcons Icon { get; set; }

        public List<MessageBoxExButton> Buttons { get; set; } = new List<MessageBoxExButton>();

        public bool UseOptionCheck { get; set; }

        public string OptionCheckText { get; set; }

        public bool? OptionCheckValue { get; set; }
    }
}
