using System;

namespace BackItUp.Infrastructure.Threads
{
    /// <summary>
    /// The result of an order item's method.
    /// </summary>
    public class BackItUpResult
    {
    }

    public class OderCompletedEventArgs : EventArgs
    {
    }

    public class OrderProcessingEventArgs : EventArgs
    {
    }
}
