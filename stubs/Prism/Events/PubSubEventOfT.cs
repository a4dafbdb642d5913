// Stand-in for Prism's Prism.Events.PubSubEvent<TPayload> (the outside library Prism is not served
// here): an event that hands a payload to its subscribers.
using System;

namespace Prism.Events
{
    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action)
        {
            AddSubscriber(action);
        }

        public void Publish(TPayload payload)
        {
            foreach (Action<TPayload> subscriber in CurrentSubscribers())
                subscriber(payload);
        }

        /// <summary>
        /// Removes the subscription made with an equal delegate (same target and method).
        /// </summary>
        public void Unsubscribe(Action<TPayload> subscriber)
        {
            RemoveSubscriber(subscriber);
        }
    }
}
