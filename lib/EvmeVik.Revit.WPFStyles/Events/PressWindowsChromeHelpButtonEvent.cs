using Prism.Events;

namespace EvmeVik.Revit.WPFStyles.Events
{
    /// <summary>
    /// Published when the help button in a styled window's title bar is pressed.
    /// </summary>
    public class PressWindowsChromeHelpButtonEvent : PubSubEvent
    {
    }
}
