// Stand-in for Prism 4 (not served by NuGet here): CompositePresentationEvent<TPayload>, a publish/subscribe event.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>An event whose subscribers receive a payload of type <typeparamref name="TPayload"/>.</summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> subscribers = new List<Action<TPayload>>();

        /// <summary>Calls every subscriber synchronously on the publisher's thread.</summary>
        public void Publish(TPayload payload)
        {
            Action<TPayload>[] snapshot;
            lock (this.subscribers)
            {
                snapshot = this.subscribers.ToArray();
            }

            foreach (Action<TPayload> action in snapshot)
            {
                action(payload);
            }
        }

        /// <summary>Adds a subscriber (held strongly).</summary>
        public void Subscribe(Action<TPayload> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            lock (this.subscribers)
            {
                this.subscribers.Add(action);
            }
        }
    }
}
