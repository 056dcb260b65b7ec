using System;
using BIUCore.Error;

namespace BIUCore.Models
{
    /// <summary>
    /// A job of the program: a backup, sync or mobile backup job. Its status follows its runs.
    /// </summary>
    public class Job
    {
        protected Job(JobType type)
        {
            Type = type;
            JobID = Guid.NewGuid().ToString();
            CreatedTime = DateTime.Now;
            JobStatus = new JobStatus();
        }

        public string JobID { get; private set; }

        public string JobName { get; set; }

        public JobType Type { get; private set; }

        public DateTime CreatedTime { get; private set; }

        /// <summary>
        /// The file the job was read from; empty for a job that lives only in the program.
        /// </summary>
        public string JobFilePath { get; set; }

        public JobScheduleOption JobScheduleOption { get; set; }

        public JobStatus JobStatus { get; private set; }

        /// <summary>
        /// The failure of the last run; null when it did not fail.
        /// </summary>
        public JobError Error { get; internal set; }

        public bool IsActived { get; internal set; }

        /// <summary>
        /// A new job of the type with a new id: a SyncJob, a BackupJob, or a plain Job for a
        /// mobile backup.
        /// </summary>
        public static Job CreateNewJob(JobType type)
        {
            switch (type)
            {
                case JobType.Sync:
                    return new SyncJob();
                case JobType.Mobile:
                    return new Job(type);
                default:
                    return new BackupJob(type);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} \"{1}\" ({2})", Type, JobName, JobID);
        }
    }

    public class JobError
    {
        public JobError(ErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }

        public ErrorCode ErrorCode { get; private set; }
    }
}
