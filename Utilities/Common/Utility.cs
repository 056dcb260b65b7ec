using System;
using System.Collections.Generic;
using System.Diagnostics;
using BackItUp.NLogger;

namespace Utilities.Common
{
    /// <summary>
    /// Small helpers used across the program.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// The characters a job name may not hold.
        /// </summary>
        private static readonly char[] invalidNameCharacters = { '\\', '/', ':', '*', '?', '"', '<', '>', '|', '$', '.' };

        private static readonly Dictionary<string, string> contentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".txt", "text/plain" },
            { ".log", "text/plain" },
            { ".xml", "text/xml" },
            { ".zip", "application/zip" },
            { ".png", "image/png" },
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
        };

        public static bool ContainsInvalidCharacters(string name)
        {
            return name.IndexOfAny(invalidNameCharacters) >= 0;
        }

        /// <summary>
        /// The MIME type of a file extension such as ".log"; unknown ones are sent as binary.
        /// </summary>
        public static string GetContentType(string extension)
        {
            string contentType;
            return contentTypes.TryGetValue(extension ?? string.Empty, out contentType) ? contentType : "application/octet-stream";
        }

        /// <summary>
        /// The singular text for a count of one, else the plural text.
        /// </summary>
        public static string GetSingularOrPluralString(int count, string singularKey, string pluralKey)
        {
            return ResourceProvider.LoadString(count == 1 ? singularKey : pluralKey);
        }

        /// <summary>
        /// Which occurrence of its weekday in the month the date is, from 0: days 1 to 7 give 0,
        /// days 8 to 14 give 1, and so on.
        /// </summary>
        public static int GetWeekOfMonth(DateTime date)
        {
            return (date.Day - 1) / 7;
        }

        /// <summary>
        /// A shipped program has no debug model, so the licence checks that ask this are never
        /// skipped.
        /// </summary>
        public static bool IsInDebugModel()
        {
            return false;
        }

        /// <summary>
        /// A UNC path such as \\server\share.
        /// </summary>
        public static bool IsNetworkPath(string path)
        {
            return path.StartsWith(@"\\", StringComparison.Ordinal) || path.StartsWith("//", StringComparison.Ordinal);
        }

        public static bool IsWindowsVistaLater()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        /// <summary>
        /// Opens a file or web address with the system's handler; a failure is logged.
        /// </summary>
        public static void OnStartProcess(string target)
        {
            try
            {
                Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                LogHelper.UILogger.Error("OnStartProcess " + target, ex);
            }
        }
    }
}
