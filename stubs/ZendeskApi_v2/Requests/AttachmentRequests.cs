// Stand-in for the support-desk client library (ZendeskApi_v2): uploads kept in the in-process store.
using System;
using ZendeskApi_v2.Models.Shared;

namespace ZendeskApi_v2.Requests
{
    /// <summary>
    /// Attachment upload requests.
    /// </summary>
    public class AttachmentRequests
    {
        internal AttachmentRequests()
        {
        }

        /// <summary>
        /// Stores the file and returns a new upload token with one attachment for it.
        /// </summary>
        public Upload UploadAttachment(ZenFile file)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }

            return SupportDeskStore.AddUpload(file);
        }
    }
}
