namespace BIUCore.Models
{
    /// <summary>
    /// Keeps two folders in step as its SyncOption says.
    /// </summary>
    public class SyncJob : Job
    {
        internal SyncJob() : base(JobType.Sync)
        {
        }

        public string LeftPath { get; set; }

        public string RightPath { get; set; }

        /// <summary>
        /// Null on a new job; the run then syncs both ways.
        /// </summary>
        public SyncOption SyncOption { get; set; }
    }

    public class SyncOption
    {
        public SyncType SyncType { get; set; }
    }
}
