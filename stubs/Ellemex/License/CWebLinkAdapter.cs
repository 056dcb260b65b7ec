// Stand-in for the vendor licence library (Ellemex.License): knows no web links, so every lookup fails.
using System;
using System.Globalization;

namespace Ellemex.License
{
    /// <summary>
    /// Resolves a vendor web link for a culture.
    /// </summary>
    public class CWebLinkAdapter
    {
        private readonly WebLinkId webLinkId;

        /// <summary>
        /// Creates an adapter for one link and culture.
        /// </summary>
        public CWebLinkAdapter(WebLinkId webLinkId, CultureInfo culture)
        {
            this.webLinkId = webLinkId;
        }

        /// <summary>
        /// Always throws: the stand-in knows no link addresses.
        /// </summary>
        /// <exception cref="InvalidOperationException">Always.</exception>
        public string GetURL()
        {
            throw new InvalidOperationException("No address is known for web link " + (int)this.webLinkId + ".");
        }
    }
}
