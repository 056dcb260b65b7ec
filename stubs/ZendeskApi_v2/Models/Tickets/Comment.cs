// Stand-in for the support-desk client library (ZendeskApi_v2): a ticket comment.
using System.Collections.Generic;

namespace ZendeskApi_v2.Models.Tickets
{
    /// <summary>
    /// A ticket comment.
    /// </summary>
    public class Comment
    {
        /// <summary>
        /// Comment text.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Upload tokens of the files attached to the comment.
        /// </summary>
        public IList<string> Uploads { get; set; }

        internal Comment Copy()
        {
            var copy = (Comment)this.MemberwiseClone();
            copy.Uploads = this.Uploads == null ? null : new List<string>(this.Uploads);
            return copy;
        }
    }
}
