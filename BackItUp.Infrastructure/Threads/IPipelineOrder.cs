/*
 * Contract for a named pipeline order that holds a settable collection of IOrderItem steps and a
 * data context, and raises completion and exception events through its two Raise methods.
 */
using System;
using System.Collections.ObjectModel;

namespace BackItUp.Infrastructure.Threads
{
    /// <summary>
    /// 流水线订单
    /// </summary>
    public interface IPipelineOrder
    {
        event OderCompletedEventHandler Completed;

        event EventExceptionHappenedHandler ExceptionHappened;

        uint ID { get; }

        string Description { get; }

        string Name { get; }

        object DataContext { get; set; }

        Collection<IOrderItem> OrderItems { get; set; }

        bool RaiseCompleted(BackItUpResult oderResult);

        void RaiseExceptionHappenedEvent(Exception ex);
    }
}
