/*
 * Prism event type whose payload is a list of strings handed to subscribers.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;


namespace BackItUp.Infrastructure.Events
{
    public class ImportNBFilesEvent : CompositePresentationEvent<IList<string>>
    {
    }
}
