// Stand-in for Prism's Prism.Events.IEventAggregator (the outside library Prism is not served here).
namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
