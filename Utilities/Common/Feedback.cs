namespace Utilities.Common
{
    /// <summary>
    /// One feedback message of the user.
    /// </summary>
    public class Feedback
    {
        public string UserName { get; set; }

        public string Email { get; set; }

        public string Description { get; set; }

        public bool IsLogAttached { get; set; }
    }
}
