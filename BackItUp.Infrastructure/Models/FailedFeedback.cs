using System.Xml.Serialization;

namespace BackItUp.Infrastructure.Models
{
    /// <summary>
    /// A feedback that could not be sent, as cached in the feedback file: the user's name and
    /// email are attributes, the description and the log flag are elements.
    /// </summary>
    public class FailedFeedback
    {
        [XmlAttribute]
        public string UserName { get; set; }

        [XmlAttribute]
        public string Email { get; set; }

        public string Description { get; set; }

        public bool IsLogAttached { get; set; }
    }
}
