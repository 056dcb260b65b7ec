// Stand-in for the support-desk client library (ZendeskApi_v2): keeps users, uploads and tickets in this process; no network.
using ZendeskApi_v2.Requests;

namespace ZendeskApi_v2
{
    /// <summary>
    /// Support-desk client. All clients in the process share one in-memory store.
    /// </summary>
    public class ZendeskApi
    {
        /// <summary>
        /// Creates a client. The connection details are accepted and not used: nothing goes over the network.
        /// </summary>
        public ZendeskApi(string url, string user, string password, string apiToken, string locale)
        {
            this.Users = new UserRequests();
            this.Attachments = new AttachmentRequests();
            this.Tickets = new TicketRequests();
        }

        /// <summary>
        /// User requests.
        /// </summary>
        public UserRequests Users { get; }

        /// <summary>
        /// Attachment upload requests.
        /// </summary>
        public AttachmentRequests Attachments { get; }

        /// <summary>
        /// Ticket requests.
        /// </summary>
        public TicketRequests Tickets { get; }
    }
}
