using EvmeVik.Revit.WPFStyles.Application.User.ModelsC.Classes;
using Prism.Events;

namespace EvmeVik.Revit.WPFStyles.Events
{
    /// <summary>
    /// Published when a main window moves or resizes, with the point its help window docks to.
    /// </summary>
    public class MainWindowLocationChangedEvent : PubSubEvent<MainWindowLocationChangedPayload>
    {
    }
}
