namespace BackItUp.Infrastructure.Interface
{
    /// <summary>
    /// 资源清理接口
    /// </summary>
    public interface ICleanup
    {
        /// <summary>
        /// 清楚资源
        /// </summary>
        void Cleanup();
    }
}
