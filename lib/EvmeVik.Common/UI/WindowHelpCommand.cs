using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace EvmeVik.Common.UI
{
    public static class WindowHelpCommand
    {
        /// <summary>
        /// Binds the window's Help command (F1) to opening the help page at helpUrl.
        /// </summary>
        public static void SetWindowHelpCommand(Window window, string helpUrl)
        {
            window.CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, (sender, e) =>
            {
                if (!string.IsNullOrWhiteSpace(helpUrl))
                {
                    Process.Start(helpUrl);
                }
            }));
        }
    }
}
