namespace EvmeVik.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// Colour states of a tab or group header. Ready, Empty, Set and NewItem tell a section's
    /// state (the header converters colour them); the others name a colour directly.
    /// </summary>
    public enum CustomTabControlHeaderColor
    {
        Black,
        White,
        Red,
        Green,
        Orange,
        Ready,
        Empty,
        Set,
        NewItem
    }
}
