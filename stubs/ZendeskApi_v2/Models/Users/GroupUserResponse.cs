// Stand-in for the support-desk client library (ZendeskApi_v2): the answer to a user search.
using System.Collections.Generic;

namespace ZendeskApi_v2.Models.Users
{
    /// <summary>
    /// A list of users found.
    /// </summary>
    public class GroupUserResponse
    {
        /// <summary>
        /// The users found.
        /// </summary>
        public IList<User> Users { get; set; }

        /// <summary>
        /// The number of users found.
        /// </summary>
        public int Count { get; set; }
    }
}
