using Prism.Events;

namespace EvmeVik.Revit.WPFStyles.Events
{
    /// <summary>
    /// The one event aggregator the styled windows share (chrome buttons, window locations).
    /// </summary>
    public static class EventAgregatorProvider
    {
        private static readonly IEventAggregator _eventAggregator = new EventAggregator();

        public static IEventAggregator GetWpfStylesEventAggregator()
        {
            return _eventAggregator;
        }
    }
}
