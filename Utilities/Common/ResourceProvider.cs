using System.Resources;
using System.Windows;
using System.Windows.Media;

namespace Utilities.Common
{
    /// <summary>
    /// The program's texts and resources. Texts come from the embedded string table; images and
    /// other resources are the application's resources of that key (no art ships, so these are
    /// null unless the application defines them).
    /// </summary>
    public static class ResourceProvider
    {
        private static readonly ResourceManager stringTable = new ResourceManager("Utilities.StringTable", typeof(ResourceProvider).Assembly);

        /// <summary>
        /// The text of the key; the key itself when the table has no such text.
        /// </summary>
        public static string LoadString(string key)
        {
            return stringTable.GetString(key) ?? key;
        }

        public static ImageSource LoadImageSource(string key)
        {
            return LoadResource(key) as ImageSource;
        }

        public static object LoadResource(string key)
        {
            return Application.Current == null ? null : Application.Current.TryFindResource(key);
        }

        /// <summary>
        /// Replaces every occurrence of the placeholder, e.g. "[OLD_JOBNAME]", with the value.
        /// </summary>
        public static string ReplacePlaceHolder(string text, string placeholder, string value)
        {
            return text.Replace(placeholder, value ?? string.Empty);
        }
    }
}
