// Stand-in for Prism 4 (Microsoft.Practices.Prism.Events.CompositePresentationEvent<TPayload>): publish to the subscribed actions, on the publisher's thread.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.Prism.Events
{
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<KeyValuePair<SubscriptionToken, Action<TPayload>>> subscriptions =
            new List<KeyValuePair<SubscriptionToken, Action<TPayload>>>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            var token = new SubscriptionToken();
            lock (subscriptions)
            {
                // Held strongly, unlike Prism, which keeps subscribers by weak reference by
                // default.
                subscriptions.Add(new KeyValuePair<SubscriptionToken, Action<TPayload>>(token, action));
            }
            return token;
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Value == subscriber);
            }
        }

        public void Publish(TPayload payload)
        {
            Action<TPayload>[] actions;
            lock (subscriptions)
            {
                actions = subscriptions.Select(s => s.Value).ToArray();
            }
            foreach (var action in actions)
            {
                action(payload);
            }
        }
    }
}
