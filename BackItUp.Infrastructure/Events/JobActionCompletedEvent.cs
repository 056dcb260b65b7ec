/*
 * Defines a Prism event whose arguments report which action command type finished and the job it
 * acted on.
 */
using System;
using BackItUp.Infrastructure.Models;
using BIUCore.Models;
using Microsoft.Practices.Prism.Events;

namespace BackItUp.Infrastructure.Events
{
    public class JobActionCompletedEventArgs : EventArgs
    {
        public ActionCommandType ActionType { set; get; }
        public Job JobUnderAction { set; get; }
    }

    public class JobActionCompletedEvent : CompositePresentationEvent<JobActionCompletedEventArgs>
    {
    }
}
