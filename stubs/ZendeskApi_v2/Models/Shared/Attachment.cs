// Stand-in for the support-desk client library (ZendeskApi_v2): a stored attachment.
namespace ZendeskApi_v2.Models.Shared
{
    /// <summary>
    /// A stored file.
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// Id given by the store.
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// File name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// MIME type.
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Size in bytes.
        /// </summary>
        public long Size { get; set; }
    }
}
