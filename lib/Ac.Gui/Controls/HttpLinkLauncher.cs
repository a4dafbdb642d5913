using System.Diagnostics;

namespace Ac.Gui.Controls
{
    /// <summary>
    /// Opens a web link in the system's default browser.
    /// </summary>
    public static class HttpLinkLauncher
    {
        /// <summary>
        /// Starts the default handler for url. A blank url does nothing; a failure to start the
        /// browser is left to the caller.
        /// </summary>
        public static void OpenLink(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return;
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
