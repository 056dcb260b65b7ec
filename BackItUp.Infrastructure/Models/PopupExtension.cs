/*
 * Nested result codes for popups; Unknown is 0, the default value.
 */
namespace BackItUp.Infrastructure.Models
{
    public class PopupExtension
    {
        public enum ResultCode
        {
            Unknown = 0,
            OK = 1,
            Cancelled = 2,
            Yes = 3,
            No = 4,
        }
    }
}
