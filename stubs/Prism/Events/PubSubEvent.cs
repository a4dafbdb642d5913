// Stand-in for Prism's Prism.Events.PubSubEvent (the outside library Prism is not served here):
// an event without a payload.
using System;

namespace Prism.Events
{
    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action)
        {
            AddSubscriber(action);
        }

        public void Publish()
        {
            foreach (Action subscriber in CurrentSubscribers())
                subscriber();
        }
    }
}
