using Microsoft.Practices.Prism.Events;

namespace BackItUp.Infrastructure.Events
{
    /// <summary>
    /// Asks the screens to load the job sources again; the payload is not used.
    /// </summary>
    public class UpdateJobSourcesEvent : CompositePresentationEvent<object>
    {
    }
}
