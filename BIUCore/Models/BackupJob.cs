using System.IO;
using NBEngineLib;

namespace BIUCore.Models
{
    /// <summary>
    /// Backs sources up to its target; the backup engine runs it.
    /// </summary>
    public class BackupJob : Job
    {
        internal BackupJob(JobType type) : base(type)
        {
            ExtendJobTarget = new ExtendJobTarget();
            CloudUser = new CloudUserInfo();
        }

        public JobTarget JobTarget { get; set; }

        public ExtendJobTarget ExtendJobTarget { get; set; }

        public string TargetPath { get; set; }

        /// <summary>
        /// Null on a job from CreateNewJob.
        /// </summary>
        public BackupOption Option { get; set; }

        /// <summary>
        /// The newest backup file of the job; null before the first backup.
        /// </summary>
        public BackupFileInfo LastBackupFile { get; set; }

        public CloudUserInfo CloudUser { get; private set; }

        /// <summary>
        /// Kind of the drive that holds the target, as the engine tells it.
        /// </summary>
        public DriveType TargetDriveType { get; private set; }

        public static void FillTargetPathLogicalDiskInfo(BackupJob job)
        {
            job.TargetDriveType = NBEngine.GetDriveType(job.TargetPath);
        }

        public static bool IsTargetAccessible(BackupJob job)
        {
            return !string.IsNullOrEmpty(job.TargetPath) && Directory.Exists(job.TargetPath);
        }
    }

    public class ExtendJobTarget
    {
        public bool IsCopyBackup { get; set; }

        public OnlineTarget OnlineTarget { get; set; }
    }

    public class BackupOption
    {
        public string Password { get; set; }

        public string OnlineUserEmail { get; set; }
    }

    public class BackupFileInfo
    {
        public string NbixFilePath { get; set; }
    }

    /// <summary>
    /// The online account a job writes to, as last seen.
    /// </summary>
    public class CloudUserInfo
    {
        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public long UsedSpace { get; set; }

        public long CapacitySpace { get; set; }
    }
}
