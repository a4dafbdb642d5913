namespace Ac.Gui
{
    /// <summary>
    /// The icon an extended message box shows.
    /// </summary>
    public enum MessageBoxExIcons
    {
        None,
        Information,
        Question,
        Warning,
        Error
    }
}
