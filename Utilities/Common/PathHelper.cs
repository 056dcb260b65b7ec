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
            string parent = Normalize(parentDir);
            string sub = Normalize(subDir);
            if (parent == null || sub == null)
            {
                return false;
            }
            parent += Path.DirectorySeparatorChar;
            sub += Path.DirectorySeparatorChar;
            return sub.Length > parent.Length && sub.StartsWith(parent, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsDirEqual(string firstDir, string secondDir)
        {
            string first = Normalize(firstDir);
            string second = Normalize(secondDir);
            return first != null && second != null && string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The full path without a trailing separator; null for empty text or text that is no valid
        /// path (a path pasted with its quotes, a '|', a stray ':', a path too long), which is then
        /// neither inside nor equal to any folder.
        /// </summary>
        private static string Normalize(string dir)
        {
            if (string.IsNullOrEmpty(dir))
            {
                return null;
            }
            try
            {
                return Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (NotSupportedException)
            {
                return null;
            }
            catch (PathTooLongException)
            {
                return null;
            }
        }
    }
}
