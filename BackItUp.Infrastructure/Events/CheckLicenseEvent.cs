/*
 * Prism event type with an untyped object payload, so subscribers receive no typed data.
 */
using Microsoft.Practices.Prism.Events;


namespace BackItUp.Infrastructure.Events
{
    public class CheckLicenseEvent : CompositePresentationEvent<object>
    {
    }
}
