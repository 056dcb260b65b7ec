// Stand-in for the support-desk client library (ZendeskApi_v2): a file to upload.
namespace ZendeskApi_v2.Models.Shared
{
    /// <summary>
    /// A file to upload.
    /// </summary>
    public class ZenFile
    {
        /// <summary>
        /// MIME type of the file.
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// File name without a folder.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// File contents.
        /// </summary>
        public byte[] FileData { get; set; }
    }
}
