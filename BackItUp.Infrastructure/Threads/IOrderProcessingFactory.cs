/*
 * Contract for a processor that queues pipeline orders, starts and stops processing, and cancels
 * orders, with an optional name that defaults to null.
 */
namespace BackItUp.Infrastructure.Threads
{
    /// <summary>
    /// 订单处理工厂
    /// </summary>
    public interface IOrderProcessingFactory
    {
        bool IsRunning { get; }

        void CancelAllOrders(string name = null);

        void BookAnOrder(IPipelineOrder oder);

        bool StartOrderProcessing();

        bool StopOrderProcessing();
    }
}
