// Stand-in for Prism 4 (not served by NuGet here): EventAggregator, which keeps one instance per event type.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>Creates each event type once and returns that instance afterwards.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        /// <summary>Gets the single instance of the event type, creating it on first use.</summary>
        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (this.events)
            {
                EventBase existing;
                if (this.events.TryGetValue(typeof(TEventType), out existing))
                {
                    return (TEventType)existing;
                }

                TEventType created = new TEventType();
                this.events[typeof(TEventType)] = created;
                return created;
            }
        }
    }
}
