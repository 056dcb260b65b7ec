using Microsoft.Practices.Prism.Events;

namespace BackItUp.Infrastructure.Events
{
    /// <summary>
    /// Sent by a screen when it shows; the payload is its view model.
    /// </summary>
    public class CurrentViewUpdatedEvent : CompositePresentationEvent<object>
    {
    }
}
