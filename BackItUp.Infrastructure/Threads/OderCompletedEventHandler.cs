namespace BackItUp.Infrastructure.Threads
{
    /// <summary>
    /// 订单完成事件
    /// </summary>
    public delegate void OderCompletedEventHandler(object sender, OderCompletedEventArgs e);
}
