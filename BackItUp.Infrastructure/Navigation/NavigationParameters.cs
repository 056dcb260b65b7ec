using System.Collections.Generic;
using BIUCore.Models;

namespace BackItUp.Infrastructure.Navigation
{
    /// <summary>
    /// Named values handed to the next screen. They travel in the region's Context.
    /// </summary>
    public class NavigationParameters
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// The value of the key, or null when there is none.
        /// </summary>
        public object this[string key]
        {
            get
            {
                object value;
                return parameters.TryGetValue(key, out value) ? value : null;
            }
        }

        /// <summary>
        /// Adds a value; throws ArgumentException when the key is there already.
        /// </summary>
        public void Add(string key, object value)
        {
            parameters.Add(key, value);
        }

        /// <summary>
        /// Sets the value of the key, whether it is there or not.
        /// </summary>
        public void Update(string key, object value)
        {
            parameters[key] = value;
        }

        public void Remove(string key)
        {
            parameters.Remove(key);
        }
    }

    /// <summary>
    /// The job a backup wizard works on: the job being edited (or a new one) and the working copy.
    /// </summary>
    public class BackupNaviInfo
    {
        public bool IsCreateNew { get; set; }

        public BackupJob OriginalJob { get; set; }

        public BackupJob TempJob { get; set; }
    }

    /// <summary>
    /// The job the sync wizard works on. The IsCached flags tell that a page has saved its
    /// values into TempJob, which then wins over OriginalJob when the page shows again.
    /// </summary>
    public class SyncNaviInfo
    {
        public bool IsCreateNew { get; set; }

        public bool IsCachedSourcePage { get; set; }

        public bool IsCachedOptionPage { get; set; }

        public SyncJob OriginalJob { get; set; }

        public SyncJob TempJob { get; set; }
    }
}
