// Stand-in for the support-desk client library (ZendeskApi_v2): a support-desk user.
namespace ZendeskApi_v2.Models.Users
{
    /// <summary>
    /// A support-desk user.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Id given by the store, or null before the user is created.
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Display name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// E-mail address.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Role, such as "end-user".
        /// </summary>
        public string Role { get; set; }

        /// <summary>
        /// Whether the e-mail address is verified.
        /// </summary>
        public bool Verified { get; set; }

        internal User Copy()
        {
            return (User)this.MemberwiseClone();
        }
    }
}
