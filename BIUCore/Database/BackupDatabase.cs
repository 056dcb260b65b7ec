using NBEngineLib;

namespace BIUCore.Database
{
    /// <summary>
    /// The backup history records of one job, which the backup engine keeps.
    /// </summary>
    public class BackupDatabase
    {
        private readonly string jobId;

        public BackupDatabase(string jobId)
        {
            this.jobId = jobId;
        }

        public void CleanDatabaseRecords()
        {
            NBEngine.CleanDatabaseRecords(jobId);
        }
    }
}
