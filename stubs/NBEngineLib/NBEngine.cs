// Stand-in for the backup engine (NBEngineLib), which is not part of this code: a backup run
// ends without writing data, an old-format job file is not read, and the engine keeps no
// restore points, backup data or database records.
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace NBEngineLib
{
    public static class NBEngine
    {
        /// <summary>
        /// The type of the drive that holds the path: the mounted drive with the longest root
        /// that the full path starts with.
        /// </summary>
        public static DriveType GetDriveType(string path)
        {
            string fullPath = Path.GetFullPath(path);
            DriveInfo drive = DriveInfo.GetDrives()
                .Where(d => fullPath.StartsWith(d.RootDirectory.FullName, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(d => d.RootDirectory.FullName.Length)
                .FirstOrDefault();
            return drive == null ? DriveType.Unknown : drive.DriveType;
        }

        /// <summary>
        /// The stand-in cannot tell an old-format job file.
        /// </summary>
        public static bool IsOldJobFile(string jobFilePath)
        {
            return false;
        }

        /// <summary>
        /// The stand-in does not read old-format job files, so there is no job data.
        /// </summary>
        public static NBJobData ReadOldJobFile(string jobFilePath)
        {
            return null;
        }

        /// <summary>
        /// Runs a backup: the stand-in reports the run as done without writing any data.
        /// </summary>
        public static void RunBackup(string jobId, string targetPath, Action<int> reportProgress, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            reportProgress(100);
        }

        public static void DeleteRestorePoints(string jobId)
        {
        }

        public static void DeleteBackupData(string jobId, string targetPath)
        {
        }

        public static void CleanDatabaseRecords(string jobId)
        {
        }
    }
}
