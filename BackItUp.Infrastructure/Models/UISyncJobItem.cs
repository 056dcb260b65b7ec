/*
 * Job list row for sync jobs: sync icon, process text from the sync progress description, Edit
 * that opens the sync folder selection view, and a Delete that confirms and then removes the sync
 * job in the background.
 */
using BIUCore.Models;
using BackItUp.Infrastructure.Extensions;
using Utilities.Common;

namespace BackItUp.Infrastructure.Models
{
    public class UISyncJobItem : UIJobItem
    {
        public UISyncJobItem(Job job) : base(job)
        {
            Icon = ResourceProvider.LoadImageSource("IMG_JOBLIST_SYNC");
        }

        protected override string GetProcessInfo()
        {
            if (null == InnerJobUtility)
            {
                return string.Empty;
            }

            // Shown only while the job's total count is above 0, per the base status handler.
            return JobExtension.GetSyncJobProgressDescription(InnerJobUtility);
        }        

        protected override void OnEdit()
        {
            ViewController.Instance.GotoSyncFolderSelectView(this.InnerJobUtility);
            
            base.OnEdit();
        }

        /// <summary>
        /// Tracking is sent before the confirm dialog. After confirmation, the row stays marked in
        /// progress while the sync job is deleted on a background worker; a failed delete is told
        /// in a dialog.
        /// </summary>
        protected override void OnDelete()
        {
            SendEllemexGuideTrackingForDelete();

            SyncJob syncJob = InnerJobUtility as SyncJob;
            if (null == syncJob)
            {
                return;
            }

            bool isKeepBackups = true;
            bool? showResult = syncJob.ShowDeleteJobTaskDialog(out isKeepBackups);
            if (null == showResult || !showResult.Value)
            {
                // Unlike the online row, a cancelled dialog leaves the menu open state as it is.
                return;
            }

            // While this is true, the next menu opening shows Cancel and disables Edit and Delete.
            IsInProgress = true;

            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                e.Result = BIUCore.DataManager.UIJobManagerInstance.DeleteSyncJob(syncJob);
            };

            worker.RunWorkerCompleted += (s, e) =>
            {
                IsInProgress = false;
                if (e.Error != null || !BIUCore.Error.ErrorCode.SUCCESS.Equals(e.Result))
                {
                    syncJob.ShowDeleteJobFailedTaskDialog(e.Error);
                }
            };

            worker.RunWorkerAsync();

            // Runs right after the worker starts, not after the delete finishes; the base method
            // does nothing.
            base.OnDelete();
        }
    }
}
