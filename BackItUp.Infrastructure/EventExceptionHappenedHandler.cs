using System;

namespace BackItUp.Infrastructure
{
    /// <summary>
    /// PipelineOrder异常事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void EventExceptionHappenedHandler(object sender, Exception e);
}
