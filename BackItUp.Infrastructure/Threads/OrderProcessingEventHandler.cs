namespace BackItUp.Infrastructure.Threads
{
    /// <summary>
    /// 订单处理事件
    /// </summary>
    public delegate void OrderProcessingEventHandler(object sender, OrderProcessingEventArgs e);
}
