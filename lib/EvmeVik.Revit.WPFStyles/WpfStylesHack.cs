namespace EvmeVik.Revit.WPFStyles
{
    /// <summary>
    /// Declares no members. Creating one makes sure this library is loaded before a window that
    /// uses its styles opens (as CommonControlsHack does for the common controls).
    /// </summary>
    public class WpfStylesHack
    {
    }
}
