// Stand-in for Prism 4 (not served by NuGet here): EventBase, the base of aggregated events.
namespace Microsoft.Practices.Prism.Events
{
    /// <summary>Base class of the events that <see cref="IEventAggregator"/> hands out.</summary>
    public abstract class EventBase
    {
        /// <summary>Creates the event.</summary>
        public EventBase()
        {
        }
    }
}
