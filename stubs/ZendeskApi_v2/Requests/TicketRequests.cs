// Stand-in for the support-desk client library (ZendeskApi_v2): tickets kept in the in-process store.
using System;
using ZendeskApi_v2.Models.Tickets;

namespace ZendeskApi_v2.Requests
{
    /// <summary>
    /// Ticket requests.
    /// </summary>
    public class TicketRequests
    {
        internal TicketRequests()
        {
        }

        /// <summary>
        /// Stores a copy of the ticket under a new id; any id on the argument is ignored.
        /// </summary>
        public IndividualTicketResponse CreateTicket(Ticket ticket)
        {
            if (ticket == null)
            {
                throw new ArgumentNullException("ticket");
            }

            return new IndividualTicketResponse { Ticket = SupportDeskStore.AddTicket(ticket) };
        }
    }
}
