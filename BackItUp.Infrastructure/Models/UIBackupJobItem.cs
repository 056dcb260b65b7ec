/*
 * Represents a backup job in the job list. It picks the icon from the backup's target and starts
 * an edit by navigating to the sources view with a new temporary job. It deletes the job on a
 * background worker after the user confirms, and GetProcessInfo returns the wrapped job's progress
 * text.
 */
using System.ComponentModel;
using BackItUp.Infrastructure.Extensions;
using BackItUp.Infrastructure.Navigation;
using static BIUCore.DataManager;
using BIUCore.Models;
using Utilities.Common;
using Job = BIUCore.Models.Job;

namespace BackItUp.Infrastructure.Models
{
    /// <summary>
    /// Defines UIJobItem for specify job.
    /// </summary>
    public class UIBackupJobItem : UIJobItem
    {
        public UIBackupJobItem(BIUCore.Models.Job job)
            : base(job)
        {
            // The job must be a BackupJob. Any other type gives null, and the next line throws
            // NullReferenceException.
            BackupJob backupJob = job as BackupJob;
            // Optical image backups keep whatever icon the base constructor leaves. Other backups
            // show the copy icon for copy backups and the snapshot icon otherwise.
            if (backupJob.JobTarget != JobTarget.ImageBackupToOptical)
            {
                if (backupJob.ExtendJobTarget.IsCopyBackup)
                {
                    this.Icon = ResourceProvider.LoadImageSource("IMG_JOBLIST_COPY");
                }
                else
                {
                    this.Icon = ResourceProvider.LoadImageSource("IMG_JOBLIST_SNAPSHOT");
                }
            }
        }

        protected override void InitCommands()
        {
            // Adds no commands beyond those of the base class.
            base.InitCommands();
        }

        #region Commands

        protected override void OnEdit()
        {
            BackupJob backupJob = this.InnerJobUtility as BackupJob;
            // Without a BackupJob nothing happens, and base.OnEdit is not called.
            if (backupJob == null)
            {
                return;
            }

            // Navigate to BackupSourcesView
            NavigationParameters paramsSourcesView = new NavigationParameters();
            BackupNaviInfo backupNaviInfoSources = new BackupNaviInfo();
            backupNaviInfoSources.IsCreateNew = false;
            // used to original jobutil 
            backupNaviInfoSources.OriginalJob = backupJob;
            // The temporary job starts as a new backup job and takes only the target and extended
            // target from the original.
            backupNaviInfoSources.TempJob = Job.CreateNewJob(JobType.BackupJob) as BackupJob;
            backupNaviInfoSources.TempJob.JobTarget = backupNaviInfoSources.OriginalJob.JobTarget;
            backupNaviInfoSources.TempJob.ExtendJobTarget =
                backupNaviInfoSources.OriginalJob.ExtendJobTarget;

            // The sources view receives the navigation info under this key.
            paramsSourcesView.Add(StringConstant.PARAM_KEY_BACKUP_JOBUTILITY, backupNaviInfoSources);
            ViewController.Instance.GotoBackupSourcesViewViaParameters(paramsSourcesView);

            // base.OnEdit runs only after navigation has been requested.
            base.OnEdit();
        }

        protected override void OnDelete()
        {
            // Tracking is sent before the null check, so it is sent even when nothing is deleted.
            SendEllemexGuideTrackingForDelete();
            BackupJob curJob = this.InnerJobUtility as BackupJob;
            if (curJob == null)
            {
                return;
            }
            bool isKeepBackups;
            bool? result = curJob.ShowDeleteJobTaskDialog(out isKeepBackups);
            // Closing or cancelling the dialog (a null or false result) only closes the menu.
            if (result == null || result == false)
            {
                this.IsOpenMenu = false;
                return;
            }
            // IsInProgress stays true until RunWorkerCompleted runs.
            this.IsInProgress = true;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                // Restore points are removed only after the job delete returns ERR_SUCCESS. Backup
                // data is also removed then, unless the user chose to keep it.
                e.Result = BIUCore.DataManager.UIJobManagerInstance.DeleteBackupJob(curJob);
                if ((BIUCore.Error.ErrorCode)e.Result == BIUCore.Error.ErrorCode.ERR_SUCCESS)
                {
                    RestorePointManager.DeleteAllRestorePoint(curJob);
                    if (!isKeepBackups)
                    {
                        RestorePointManager.DeleteBackUpData(curJob);
                    }
                }
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                this.IsInProgress = false;
                // The job stays when the worker threw or the delete returned an error code.
                if (e.Error != null || !BIUCore.Error.ErrorCode.ERR_SUCCESS.Equals(e.Result))
                {
                    curJob.ShowDeleteJobFailedTaskDialog(e.Error);
                }
            };
            worker.RunWorkerAsync();
            // base.OnDelete runs right after the worker starts, not after the delete finishes.
            base.OnDelete();
        }
        #endregion

        protected override string GetProcessInfo()
        {
            // Returns empty text when there is no wrapped job.
            if (this.InnerJobUtility == null)
            {
                return string.Empty;
            }

            return InnerJobUtility.GetBackupJobProgressDescription();
        }
    }
}
