// Stand-in for Prism 4 (not served by NuGet here): UriQuery, a builder of "?name=value" query strings.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.Practices.Prism
{
    /// <summary>Builds a query string from name/value pairs, in the order they were added.</summary>
    public class UriQuery
    {
        private readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        /// <summary>Adds a pair.</summary>
        public void Add(string name, string value)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            this.entries.Add(new KeyValuePair<string, string>(name, value ?? string.Empty));
        }

        /// <summary>"" when empty, else "?k=v&amp;k2=v2" with escaped names and values.</summary>
        public override string ToString()
        {
            if (this.entries.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> entry in this.entries)
            {
                builder.Append(builder.Length == 0 ? '?' : '&');
                builder.Append(Uri.EscapeDataString(entry.Key));
                builder.Append('=');
                builder.Append(Uri.EscapeDataString(entry.Value));
            }

            return builder.ToString();
        }
    }
}
