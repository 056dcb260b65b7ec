/*
 * Two-valued EllemexGuide state where Enabled is 0 and therefore the enum's default value.
 */
namespace BackItUp.Infrastructure.Events
{
    /// <summary>
    /// EllemexGuide状态
    /// </summary>
    public enum EllemexGuideStatus
    {
        Enabled = 0,
        Disabled = 1,
    }
}
