// Stand-in for the support-desk client library (ZendeskApi_v2): the answer to a ticket create.
namespace ZendeskApi_v2.Models.Tickets
{
    /// <summary>
    /// One ticket, or null when the request failed.
    /// </summary>
    public class IndividualTicketResponse
    {
        /// <summary>
        /// The ticket as stored, or null.
        /// </summary>
        public Ticket Ticket { get; set; }
    }
}
