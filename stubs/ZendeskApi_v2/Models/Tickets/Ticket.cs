// Stand-in for the support-desk client library (ZendeskApi_v2): a support ticket.
namespace ZendeskApi_v2.Models.Tickets
{
    /// <summary>
    /// A support ticket.
    /// </summary>
    public class Ticket
    {
        /// <summary>
        /// Id given by the store, or null before the ticket is created.
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Subject line.
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// The first comment.
        /// </summary>
        public Comment Comment { get; set; }

        /// <summary>
        /// Priority, such as "normal".
        /// </summary>
        public string Priority { get; set; }

        /// <summary>
        /// Id of the user who submitted the ticket.
        /// </summary>
        public long? SubmitterId { get; set; }

        /// <summary>
        /// Id of the user who asked for help.
        /// </summary>
        public long? RequesterId { get; set; }

        /// <summary>
        /// Ticket type, such as "problem".
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Status, such as "new".
        /// </summary>
        public string Status { get; set; }

        internal Ticket Copy()
        {
            var copy = (Ticket)this.MemberwiseClone();
            copy.Comment = this.Comment == null ? null : this.Comment.Copy();
            return copy;
        }
    }
}
