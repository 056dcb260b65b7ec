/*
 * Defines a Prism event carrying a guide status value; the arguments default Status to Disabled
 * when a publisher leaves it unset.
 */
using System;
using Microsoft.Practices.Prism.Events;
using BackItUp.Infrastructure.Models;

namespace BackItUp.Infrastructure.Events
{
    public class EllemexGuideStatusEventArgs : EventArgs
    {
        public EllemexGuideStatus Status { get; set; } = EllemexGuideStatus.Disabled;
    }

    public class EllemexGuideStatusEvent : CompositePresentationEvent<EllemexGuideStatusEventArgs>
    {
    }
}
