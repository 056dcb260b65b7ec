// Stand-in for the support-desk client library (ZendeskApi_v2): the answer to a file upload.
using System.Collections.Generic;

namespace ZendeskApi_v2.Models.Shared
{
    /// <summary>
    /// An upload: its token and the attachments it holds.
    /// </summary>
    public class Upload
    {
        /// <summary>
        /// Token to put in a ticket comment's uploads.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// The files held by the upload.
        /// </summary>
        public IList<Attachment> Attachments { get; set; }
    }
}
