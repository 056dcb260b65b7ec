using System;
using BackItUp.Infrastructure.Models;
using Microsoft.Practices.Prism.Events;

namespace BackItUp.Infrastructure.Events
{
    /// <summary>
    /// Sent after a job row ran its action (Run Now), naming the row.
    /// </summary>
    public class UIJobActionEventArgs : EventArgs
    {
        public UIJobActionEventArgs(UIJobItem item)
        {
            Item = item;
        }

        public UIJobItem Item { get; private set; }
    }

    public class UIJobActionEvent : CompositePresentationEvent<UIJobActionEventArgs>
    {
    }
}
