// Stand-in for Prism 4 (not served by NuGet here): IEventAggregator, the source of shared events.
namespace Microsoft.Practices.Prism.Events
{
    /// <summary>Hands out one shared instance of each event type.</summary>
    public interface IEventAggregator
    {
        /// <summary>Gets the single instance of the event type.</summary>
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
