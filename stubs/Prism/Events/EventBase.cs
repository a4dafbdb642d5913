// Stand-in for Prism's Prism.Events.EventBase (the outside library Prism is not served here):
// the common base of the events that an EventAggregator hands out.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    /// <summary>
    /// Holds the subscribers of one event and delivers a publication to each of them, in the order
    /// they subscribed, on the publisher's thread.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<Delegate> _subscribers = new List<Delegate>();

        protected void AddSubscriber(Delegate subscriber)
        {
            lock (_subscribers)
                _subscribers.Add(subscriber);
        }

        protected void RemoveSubscriber(Delegate subscriber)
        {
            lock (_subscribers)
                _subscribers.Remove(subscriber);
        }

        /// <summary>
        /// The subscribers at the moment of a publication; one that subscribes or unsubscribes
        /// while being called changes the next publication, not this one.
        /// </summary>
        protected Delegate[] CurrentSubscribers()
        {
            lock (_subscribers)
                return _subscribers.ToArray();
        }
    }
}
