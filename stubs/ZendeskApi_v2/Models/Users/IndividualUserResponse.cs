// Stand-in for the support-desk client library (ZendeskApi_v2): the answer to a user create or update.
namespace ZendeskApi_v2.Models.Users
{
    /// <summary>
    /// One user, or null when the request failed.
    /// </summary>
    public class IndividualUserResponse
    {
        /// <summary>
        /// The user as stored, or null.
        /// </summary>
        public User User { get; set; }
    }
}
