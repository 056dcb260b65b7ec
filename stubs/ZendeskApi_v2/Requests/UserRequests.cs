// Stand-in for the support-desk client library (ZendeskApi_v2): user requests answered from the in-process store.
using System;
using System.Collections.Generic;
using ZendeskApi_v2.Models.Users;

namespace ZendeskApi_v2.Requests
{
    /// <summary>
    /// User requests.
    /// </summary>
    public class UserRequests
    {
        internal UserRequests()
        {
        }

        /// <summary>
        /// Finds the users with the given e-mail address, ignoring case.
        /// </summary>
        public GroupUserResponse SearchByEmail(string email)
        {
            List<User> found = SupportDeskStore.FindUsersByEmail(email);
            return new GroupUserResponse { Users = found, Count = found.Count };
        }

        /// <summary>
        /// Stores a new user under a new id; any id on the argument is ignored.
        /// </summary>
        public IndividualUserResponse CreateUser(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            return new IndividualUserResponse { User = SupportDeskStore.AddUser(user) };
        }

        /// <summary>
        /// Replaces the stored user with the same id. The response holds no user when the id is unknown.
        /// </summary>
        public IndividualUserResponse UpdateUser(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            return new IndividualUserResponse { User = SupportDeskStore.ReplaceUser(user) };
        }
    }
}
