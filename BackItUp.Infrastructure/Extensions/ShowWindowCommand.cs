/*
 * Window show-state commands numbered 0 to 11, where Normal and Maximize are aliases that share
 * values with ShowNormal and ShowMaximized.
 */
namespace BackItUp.Infrastructure.Extensions
{
    /// <summary>
    /// 有5个值是一样的：
    /// ShowNormal = 1,
    /// Normal = 1,
    /// ShowMaximized = 3,
    /// Maximize = 3,
    /// Restore = 9,
    /// 自定义枚举时会提示：不能在某些定义相同值的情况下进行反射 
    /// </summary>
    public enum ShowWindowCommand
    {
        Hide = 0,
        ShowNormal = 1,
        /// <summary>
        /// Shares the value 1 with ShowNormal, so turning 1 back into a name may give either one.
        /// </summary>
        Normal=1,
        ShowMinimized = 2,
        ShowMaximized = 3,
        Maximize=3,
        ShowNoActivate = 4,
        Show = 5,
        Minimize = 6,
        ShowMinNoActive = 7,
        ShowNa = 8,
        Restore = 9,
        ShowDefault = 10,
        ForceMinimize = 11,
    }
}
