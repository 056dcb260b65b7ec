using System;
using System.IO;
using System.Windows.Forms;

namespace Utilities.Common
{
    /// <summary>
    /// Folder choice and folder comparisons. Folders compare by full path, ignoring case and a
    /// trailing separator.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// Shows the folder dialog; the chosen folder, or "" when the user cancels.
        /// </summary>
        public static string BrowseFolder(string caption, string initialPath)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = caption;
                dialog.SelectedPath = initialPath ?? string.Empty;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : string.Empty;
            }
        }

        /// <summary>
        /// True when subDir lies inside parentDir (not when both are the same folder).
        /// </summary>
        public static bool IsSubDir(string parentDir, string subDir)
        {
            if (string.IsNullOrEmpty(parentDir) || string.IsNullOrEmpty(subDir))
            {
                return false;
            }
            string parent = Normalize(parentDir) + Path.DirectorySeparatorChar;
            string sub = Normalize(subDir) + Path.DirectorySeparatorChar;
            return sub.Length > parent.Length && sub.StartsWith(parent, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsDirEqual(string firstDir, string secondDir)
        {
            if (string.IsNullOrEmpty(firstDir) || string.IsNullOrEmpty(secondDir))
            {
                return false;
            }
            return string.Equals(Normalize(firstDir), Normalize(secondDir), StringComparison.OrdinalIgnoreCase);
        }

        private static string Normalize(string dir)
        {
            return Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }
    }
}
