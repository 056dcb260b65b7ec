using BackItUp.Infrastructure.Models;

namespace BackItUp.Infrastructure.Helper
{
    /// <summary>
    /// Root of the feedback file: its version and the cached feedback.
    /// </summary>
    public class FeedbackXmlUtility
    {
        [System.Xml.Serialization.XmlAttribute]
        public string Version { get; set; }

        public FailedFeedback FailedFeedback { get; set; }
    }
}
