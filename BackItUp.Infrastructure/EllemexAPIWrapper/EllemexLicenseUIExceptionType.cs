using System.Windows;

namespace BackItUp.Infrastructure.EllemexAPIWrapper
{
    /// <summary>
    /// EllemexLicenseUI异常类型
    /// </summary>
    public enum EllemexLicenseUIExceptionType
    {
        /// <summary>
        /// 未知异常
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// 刻录的镜像大小对不上
        /// </summary>
        Burning_Red_NotEqualTo_Blue = 1
    }
}
