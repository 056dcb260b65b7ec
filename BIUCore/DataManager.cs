using BIUCore.Cloud;
using BIUCore.Models;
using NBEngineLib;

namespace BIUCore
{
    /// <summary>
    /// The program's shared data: the job manager, the cloud account and the restore points.
    /// </summary>
    public static class DataManager
    {
        private static readonly UIJobManager uiJobManager = new UIJobManager();
        private static readonly IMyCloud myCloud = new MyCloud();

        public static UIJobManager UIJobManagerInstance
        {
            get { return uiJobManager; }
        }

        public static IMyCloud MyCloudInstance
        {
            get { return myCloud; }
        }

        /// <summary>
        /// The restore points and backup data of backup jobs, which the backup engine keeps.
        /// </summary>
        public static class RestorePointManager
        {
            public static bool IsOldJobFormat(string jobFilePath)
            {
                return NBEngine.IsOldJobFile(jobFilePath);
            }

            public static void DeleteAllRestorePoint(BackupJob job)
            {
                NBEngine.DeleteRestorePoints(job.JobID);
            }

            public static void DeleteBackUpData(BackupJob job)
            {
                NBEngine.DeleteBackupData(job.JobID, job.TargetPath);
            }
        }
    }
}
