using System;
using System.IO;

namespace Utilities.Common
{
    /// <summary>
    /// Folders of the program's own data.
    /// </summary>
    public static class FolderDefine
    {
        /// <summary>
        /// The user's data folder of the program, created when first asked for.
        /// </summary>
        public static string UserDataFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BackItUp");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }
}
