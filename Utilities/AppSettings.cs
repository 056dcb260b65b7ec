using System;
using System.Collections.Generic;
using System.IO;
using Utilities.Common;

namespace Utilities
{
    /// <summary>
    /// The program's settings file (Settings.ini in the user data folder, one key=value a line).
    /// It is read once, on first use, and the values are cached.
    /// </summary>
    public class AppSettings
    {
        public const string FileName = "Settings.ini";

        private static readonly AppSettings instance = new AppSettings();

        private readonly object syncRoot = new object();
        private Dictionary<string, string> cachedSettings;

        public static AppSettings Instance
        {
            get { return instance; }
        }

        private AppSettings()
        {
        }

        /// <summary>
        /// Returns the cached value of the key, or defaultValue when the file lacks the key.
        /// </summary>
        public object GetCachedSetting(string key, object defaultValue)
        {
            lock (syncRoot)
            {
                if (cachedSettings == null)
                {
                    cachedSettings = ReadSettings(Path.Combine(FolderDefine.UserDataFolder, FileName));
                }

                string value;
                return cachedSettings.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        private static Dictionary<string, string> ReadSettings(string path)
        {
            var settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (!File.Exists(path))
            {
                return settings;
            }

            foreach (string line in File.ReadAllLines(path))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    settings[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }
            return settings;
        }
    }
}
