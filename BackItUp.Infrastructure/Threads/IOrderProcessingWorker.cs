/*
 * Contract for a worker that takes pipeline orders through Assign, reports its working state and
 * order name, and can be aborted or stopped.
 */
namespace BackItUp.Infrastructure.Threads
{
    /// <summary>
    /// 订单处理工作者
    /// </summary>
    public interface IOrderProcessingWorker
    {
        bool IsWorking { get; }

        string WorkingOrderName { get; }

        bool Assign(IPipelineOrder oder);

        void Abort();

        void Stop();
    }
}
