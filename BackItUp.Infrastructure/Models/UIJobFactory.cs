/*
 * Picks the row view model for a core job by its type. Backups to an online target get the online
 * row, other backups the plain backup row, and sync and mobile jobs their own rows. Any other type
 * yields null, so callers must check the result.
 */
using System;
using BIUCore.Models;

namespace BackItUp.Infrastructure.Models
{
    public class UIJobFactory
    {
        public static UIJobItem CreateUIJobItem(Job job)
        {
            switch (job.Type)
            { 
                case JobType.BACK_UP:
                    BackupJob backupJob = job as BackupJob;
                    // A job typed as a backup that is not a BackupJob falls through to the plain
                    // backup row.
                    if (null != backupJob && backupJob.JobTarget == JobTarget.Online)
                    {
                        return new UIOnlineBackupJobItem(job);
                    }

                    return new UIBackupJobItem(job);
                case JobType.SYNC:
                    return new UISyncJobItem(job);
                case JobType.MOBILE:
                    return new UIMobileJobItem(job);
                default:
                    return null;
            }
        }
    }
}
