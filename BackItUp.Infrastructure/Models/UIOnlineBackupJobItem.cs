/*
 * Extends the backup job row for jobs that back up to an online store. The constructor picks an
 * icon and a cloud account by online target, listens to that account's notifications, copies its
 * cached user and subscription into the job's cloud user, and fills the e-mail text and used
 * space. While the row is not in progress, Progress and ProcessInfo show storage use and the
 * account e-mail instead of backup progress. Menu visibility follows whether the account is signed
 * in, and cloud notifications update the warning flag, the enabled flag and the space text.
 */
using System;
using System.Windows;
using System.Windows.Input;
using BIUCore.Models;
using BIUCore.Cloud;
using BackItUp.Infrastructure.CommonUtility;
using Microsoft.Practices.Prism.Commands;
using Utilities.Extensions;
using Utilities.Common;
using BackItUp.Infrastructure.Extensions;
using System.ComponentModel;

namespace BackItUp.Infrastructure.Models
{
    public class UIOnlineBackupJobItem : UIBackupJobItem
    {
        /// <summary>
        /// Filled by RefreshUsedSpace from the IDS_BACKUP_ONLINE_SPACE template.
        /// </summary>
        private string usedSpace = string.Empty;
        public string UsedSpace
        {
            get
            {
                return usedSpace;
            }
            set
            {
                usedSpace = value;
                RaisePropertyChanged("UsedSpace");
            }
        }

        /// <summary>
        /// Distinct from the menu entries' flags: set from IsLogedIn at construction, then true on
        /// a Login notification and false on RevokeToken; Logout leaves it unchanged.
        /// </summary>
        private bool isEnabled;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set 
            {
                isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }

        public override bool IsInProgress
        {
            get
            {
                return base.IsInProgress;
            }
            // Setting false refreshes the e-mail text and used space before storing the value. The
            // base constructor already goes through this setter before iCloud is assigned, so the
            // first refresh falls back to the space values stored on the job.
            protected set
            {
                if (!value)
                {
                    SetStatusWhenNotInProgress();

                    RefreshUsedSpace();
                }                

                base.IsInProgress = value;                
            }
        }

        public override bool IsOpenMenu
        {
            get
            {
                return base.IsOpenMenu;
            }
            set
            {
                // The base setter first sets the run or cancel entry and the enabled flags; this
                // loop then sets visibility.
                base.IsOpenMenu = value;

                foreach (ActionCommandInfo commandInfo in Commands)
                {
                    // Signed in: every entry is visible except Sign In. Signed out: only Sign In
                    // and Delete stay visible, so Run Now, Edit and Browse are hidden.
                    if (iCloud.IsSignedIn)
                    {
                        if (commandInfo.Type == ActionCommandType.LogonCommand)
                        {
                            commandInfo.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            commandInfo.Visibility = Visibility.Visible;
                        }
                    }
                    else if (commandInfo.Type == ActionCommandType.LogonCommand || commandInfo.Type == ActionCommandType.DeleteCommand)
                    {
                        commandInfo.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        commandInfo.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        public ICommand BrowseTargetCommand { get; private set; }

        public ICommand LogonCommand { get; private set; }

        private IMyCloud iCloud;

        public UIOnlineBackupJobItem(Job job) : base(job)
        {
            // The factory builds this row only for a BackupJob whose target is online.
            BackupJob backupJob = job as BackupJob;

            // Google Drive, Amazon S3 and OneDrive look up the account by target and the job's
            // online user e-mail; the other two branches use the shared MyCloudInstance.
            switch (backupJob.ExtendJobTarget.OnlineTarget)
            {
                case OnlineTarget.Ellemex:
                    Icon = ResourceProvider.LoadImageSource("IMG_JOBLIST_CLOUD_ELLEMEX");
                    iCloud = BIUCore.DataManager.MyCloudInstance;
                    break;
                case OnlineTarget.GoogleDrive:
                    Icon = ResourceProvider.LoadImageSource("IMG_JOBLIST_CLOUD_GOOGLEDRIVE");
                    iCloud = CloudManager.Instance.FindCloudByEmail(backupJob.ExtendJobTarget.OnlineTarget, backupJob.Option.OnlineUserEmail);
                    break;
                case OnlineTarget.AmazonS3:
                    Icon = ResourceProvider.LoadImageSource("IMG_JOBLIST_CLOUD_AMAZON");
                    IconWidth = 48;
                    iCloud = CloudManager.Instance.FindCloudByEmail(backupJob.ExtendJobTarget.OnlineTarget, backupJob.Option.OnlineUserEmail);
                    break;
                case OnlineTarget.OneDrive:
                    Icon = ResourceProvider.LoadImageSource("IMG_JOBLIST_CLOUD_ONEDRIVE");
                    iCloud = CloudManager.Instance.FindCloudByEmail(backupJob.ExtendJobTarget.OnlineTarget, backupJob.Option.OnlineUserEmail);
                    break;
                default:
                    Icon = ResourceProvider.LoadImageSource("IMG_JOBLIST_ONLINE");
                    iCloud = BIUCore.DataManager.MyCloudInstance;
                    break;
            }

            // No account found, for example when no account matches the e-mail, makes the
            // constructor throw and no row is built.
            if (null == iCloud)
            {
                throw new ArgumentNullException("Create UIOnlineBackupJobItem exception: IMyCloud cannot be NULL");
            }

            IsEnabled = iCloud.IsLogedIn();

            // Removed again in Dispose(true).
            iCloud.Notify += iCloud_Notify;

            // Recomputed because the base constructor ran this before iCloud existed, when the
            // signed-out check was skipped.
            IsNotificationExist = GetIsNotificationIconExist();
            
            InitCloudInfo();

            SetStatusWhenNotInProgress();
            RefreshUsedSpace();
        }

        /// <summary>
        /// Copies the account's cached e-mail and names into the job's cloud user when a user is
        /// present, and its cached used and total space when a subscription is present, with a
        /// missing value stored as 0.
        /// </summary>
        private void InitCloudInfo()
        {
            BackupJob backupJob = InnerJobUtility as BackupJob;
            if (null == backupJob)
            {
                return;
            }

            if (null != iCloud.User)
            {
                backupJob.CloudUser.Email = iCloud.CachedUser.Email;
                backupJob.CloudUser.FirstName = iCloud.CachedUser.Firstname;
                backupJob.CloudUser.LastName = iCloud.CachedUser.Lastname;
            }

            if (null != iCloud.Subscription)
            {
                backupJob.CloudUser.UsedSpace = iCloud.CachedSubscription.UsedSpace.HasValue ? iCloud.CachedSubscription.UsedSpace.Value : 0;
                backupJob.CloudUser.CapacitySpace = iCloud.CachedSubscription.TotalSpace.HasValue ? iCloud.CachedSubscription.TotalSpace.Value : 0;
            }
        }

        /// <summary>
        /// Runs from the base constructor. Sign In is added before the base entries and Browse
        /// after them, giving the order Sign In, Run Now, Edit, Delete, Browse.
        /// </summary>
        protected override void InitCommands()
        {
            LogonCommand = new DelegateCommand(this.OnLogon);
            Commands.Add(new ActionCommandInfo() {Type = ActionCommandType.LogonCommand, Name = ResourceProvider.LoadString("IDS_CLOUD_SIGNIN"), Command = LogonCommand});

            base.InitCommands();

            BrowseTargetCommand = new DelegateCommand(this.OnBrowseTarget);
            Commands.Add(new ActionCommandInfo() {Type = ActionCommandType.BrowseTargetCommand, Name = ResourceProvider.LoadString("IDS_BROWSE_TARGET"), Command = BrowseTargetCommand});
        }

        private void SetStatusWhenNotInProgress()
        {
            BackupJob backupJob = InnerJobUtility as BackupJob;
            if (null == backupJob)
            {
                return;
            }

            ProcessInfo = backupJob.CloudUser.Email;            
        }

        /// <summary>
        /// Live subscription values come first; a value the subscription lacks, or every value when
        /// there is no account or subscription, comes from the job's stored cloud user. The
        /// percentage is stored in Progress, so the row's bar shows storage use.
        /// </summary>
        private void RefreshUsedSpace()
        {
            BackupJob backupJob = InnerJobUtility as BackupJob;
            if (null == backupJob)
            {
                return;
            }

            Nullable<Int64> usedsize = null;
            Nullable<Int64> totalsize = null;

            if (null != iCloud && null != iCloud.Subscription)
            {
                usedsize = iCloud.Subscription.UsedSpace;
                totalsize = iCloud.Subscription.TotalSpace;
            }

            if (!usedsize.HasValue)
            {
                usedsize = backupJob.CloudUser.UsedSpace;
            }

            if (!totalsize.HasValue)
            {
                totalsize = backupJob.CloudUser.CapacitySpace;
            }

            // A total of 0 or less avoids a division by zero and shows a minimal bar of 1.
            if (totalsize <= 0)
            {
                Progress = 1;
            }
            else
            {
                // Rounds down: for example, 3 GB used of 10 GB gives 30, and 999 of 1000 bytes
                // gives 99.
                Progress = (int)Math.Floor((usedsize.Value / (double)totalsize.Value) * 100);
            }


            string usedsizeStr = ((double)usedsize.Value).ToFileSizeWithValidNumber();
            string totalsizeStr = ((double)totalsize.Value).ToFileSizeWithValidNumber();


            // The template's [USED_SPACE] and [TOTAL_SPACE] placeholders take the formatted sizes.
            UsedSpace = ResourceProvider.LoadString("IDS_BACKUP_ONLINE_SPACE")
                .Replace("[USED_SPACE]", usedsizeStr)
                .Replace("[TOTAL_SPACE]", totalsizeStr);
        }

        /// <summary>
        /// Adds a warning whenever the account is not signed in. During the base constructor iCloud
        /// is still null, so only the base rules apply then.
        /// </summary>
        protected override bool GetIsNotificationIconExist()
        {
            bool ret = base.GetIsNotificationIconExist();

            if (null != iCloud && !iCloud.IsSignedIn)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Opens the job's online URL through Utility.OnStartProcess; does nothing when the job is
        /// not online or has no URL.
        /// </summary>
        protected void OnBrowseTarget()
        {
            BackupJob backupJob = InnerJobUtility as BackupJob;
            if (null == backupJob)
            {
                return;
            }

            string target = string.Empty;
            if (backupJob.JobTarget == JobTarget.Online)
            {
                target = backupJob.GetOnlineUrlString();
            }

            if (string.IsNullOrEmpty(target))
            {
                return;
            }

            NLogger.LogHelper.UILogger.DebugFormat("Open url: {0}", target);
            Utility.OnStartProcess(target);
        }

        protected void OnLogon()
        {
            BackupJob backupJob = InnerJobUtility as BackupJob;
            if (null == backupJob)
            {
                return;
            }

     
            NLogger.LogHelper.UILogger.DebugFormat("null == cloud || !cloud.IsLogedIn(), need log in again");

            // Hands this account and the job's online target to the sign-in view.
            ViewController.Instance.SignInToOnlineStorage(iCloud, backupJob.ExtendJobTarget.OnlineTarget);
        }

        /// <summary>
        /// After confirmation the row is marked in progress while a background worker deletes the
        /// job. On success it also removes every restore point and, if the user chose not to keep
        /// backups, the backup data. A cancelled dialog closes the menu.
        /// </summary>
        protected override void OnDelete()
        {
            SendEllemexGuideTrackingForDelete();

            BackupJob backupJob = InnerJobUtility as BackupJob;
            if (null == backupJob)
            {
                return;
            }

            bool isKeepBackups = true;
            bool? showResult = backupJob.ShowDeleteJobTaskDialog(out isKeepBackups);
            if (null == showResult || !showResult.Value)
            {
                this.IsOpenMenu = false;
                return;
            }

            // While this is true, the next menu opening shows Cancel and disables Edit and Delete.
            this.IsInProgress = true;

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
                {
                    BIUCore.Error.ErrorCode ret = BIUCore.DataManager.UIJobManagerInstance.DeleteBackupJob(backupJob);
                    e.Result = ret;
                    if (ret == BIUCore.Error.ErrorCode.SUCCESS)
                    {
                        BIUCore.DataManager.RestorePointManager.DeleteAllRestorePoint(backupJob);
                        if (!isKeepBackups)
                        {
                            BIUCore.DataManager.RestorePointManager.DeleteBackUpData(backupJob);
                        }
                    }
                };

            worker.RunWorkerCompleted += (s, e) =>
                {
                    // Setting false also refreshes the e-mail text and used space through the
                    // overridden setter.
                    this.IsInProgress = false;
                    // The error test comes first: reading e.Result after the work threw would
                    // raise an exception, and || skips it. e.Result holds the boxed error code, so
                    // Equals compares values.
                    if (e.Error != null || !BIUCore.Error.ErrorCode.SUCCESS.Equals(e.Result))
                    {
                        backupJob.ShowDeleteJobFailedTaskDialog(e.Error);
                    }
                };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Every notification recomputes the warning flag; Logout also recomputes the used space.
        /// </summary>
        private void iCloud_Notify(object sender, CloudNotifyEventArgs e)
        {
            IsNotificationExist = GetIsNotificationIconExist();

            switch (e.OptType)
            {
                case CloudOperationType.Logout:
                    RefreshUsedSpace();
                    break;
                case CloudOperationType.Login:
                    IsEnabled = true;
                    break;
                case CloudOperationType.RevokeToken:
                    IsEnabled = false;
                    break;
                default:
                    break;
            }       
        }

        /// <summary>
        /// Detaches the cloud handler before the base detaches the job handlers; the base sets the
        /// disposed flag.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            if (_alreadyDisposed)
            {
                return;
            }

            if (isDisposing)
            {
                if (null != iCloud)
                {
                    iCloud.Notify -= iCloud_Notify;
                }                
            }

            base.Dispose(isDisposing);
        }  
    }
}
