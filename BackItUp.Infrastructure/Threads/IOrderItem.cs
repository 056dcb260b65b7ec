/*
 * Contract for one step of a pipeline order: it runs a method with stored parameters, returns a
 * BackItUpResult, and raises completion or abort events.
 */
using System;

namespace BackItUp.Infrastructure.Threads
{
    /// <summary>
    /// 订单中的单个执行项
    /// </summary>
    public interface IOrderItem
    {
        event OderCompletedEventHandler Completed;

        event EventHandler Abort;

        uint ID { get; }

        string Name { get; }

        object[] MethodParameters { get; }

        object DataContext { get; set; }

        BackItUpResult ExecuteMethod();

        bool RaiseCompleted(BackItUpResult myResult);

        void RaiseAbort();
    }
}
