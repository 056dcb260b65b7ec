/*
 * Static helpers that connect UI jobs to the shared UIJobManagerInstance and to EllemexGuide
 * tracking. StartOneJobCommand turns the job type into a four-level operation tuple with
 * JobTypeToEllemexGuideRunOperation and wraps it in a tracking object. It then either starts the
 * job at once or, if a different job is already running, first shows a task dialog naming both
 * jobs. Tracking is sent from the callback handed to ForceStart. The lookup methods search the
 * manager's job lists by ID without regard to case, and GetHeaderIconByBackupjob picks a header
 * image from the job's type and target.
 */
using System;
using System.Linq;
using System.Windows.Media;
using BIUCore.Models;
using Utilities;
using System.Windows;
using Utilities.Common;
using static BIUCore.DataManager;
using BackItUp.NLogger;
using BackItUp.Infrastructure.Models;
using BackItUp.Infrastructure.Interface;
using BackItUp.Infrastructure.EllemexAPIWrapper;
using LitJson;


namespace BackItUp.Infrastructure.CommonUtility
{
    /// <summary>
    /// Job相关的工具类
    /// </summary>
    public class JobUtility
    {
        /// <summary>
        /// Job状态机中的状态是否处于执行中
        /// </summary>
        public static bool GetIsJobRunning(UIJobState uiJobState)
        {
            // States whose integer value is 20 or more count as not running; any lower value, for
            // example 19, counts as running.
            if ((int)uiJobState >= 20)
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// 运行一个作业
        /// </summary>
        /// <param name="job"></param>
        public static void StartOneJobCommand(Job job)
        {
            // A null job is ignored silently, with no dialog and no log entry.
            if (job == null)
            {
                return;
            }

            try
            {
                //准备tracking的相关参数
                Tuple<int, int, int, int> tuple = JobTypeToEllemexGuideRunOperation(job.Type);
                // The tuple fills the four operation levels, screen and error are 0, and both
                // messages are empty; it is built before any dialog so both start paths share the
                // same tracking object.
                EllemexGuideTracking tracking = new EllemexGuideTracking(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, 0, 0, string.Empty, string.Empty);

                // This is a reference comparison: asking to start the job that is already running
                // skips the dialog and goes straight to ForceStart.
                var oldJob = UIJobManagerInstance.RunningJob;
                if (oldJob != null && job != oldJob)
                {
                    string summary = ResourceProvider.LoadString("IDS_CANCEL_RUNNING_BACKUP");
                    string text = ResourceProvider.LoadString("IDS_RUN_AT_THE_SAME_TIME");
                    string primaryButtonText = ResourceProvider.LoadString("IDS_YES_CANCEL_OLDJOB");
                    string secondaryButtonText = ResourceProvider.LoadString("IDS_NO_FINISH_OLDJOB");

                    // Both job names are put into the body text, while the button captions only
                    // get the old job's name.
                    text = ResourceProvider.ReplacePlaceHolder(text, "[OLD_JOBNAME]", oldJob.JobName);
                    text = ResourceProvider.ReplacePlaceHolder(text, "[NEW_JOBNAME]", job.JobName);

                    primaryButtonText = ResourceProvider.ReplacePlaceHolder(primaryButtonText, "[OLD_JOBNAME]", oldJob.JobName);
                    secondaryButtonText = ResourceProvider.ReplacePlaceHolder(secondaryButtonText, "[OLD_JOBNAME]", oldJob.JobName);

                    bool? ret = BackItUp.Theme.TaskDialogHelper.ShowTaskDialog(summary, text, primaryButtonText, secondaryButtonText, null);
                    // ret is nullable, so false and null both take the else branch; only an
                    // explicit true starts the new job.
                    if (ret == true)
                    {
                        //立马执行
                        UIJobManagerInstance.ForceStart(job, new Action(() =>
                        {
                            // Tracking is sent inside the callback given to ForceStart, so it goes
                            // out only if and when ForceStart invokes that callback.
                            EllemexGuideHelper.SendEllemexGuideTracking(tracking);///发送tracking
                        }));
                    }
                    else
                    {
                        // Any answer other than true passes the new job to SetTempAbortJob instead
                        // of starting it.
                        UIJobManagerInstance.SetTempAbortJob(job);
                    }
                }
                else //立马执行
                {
                    UIJobManagerInstance.ForceStart(job, new Action(() =>
                    {
                        EllemexGuideHelper.SendEllemexGuideTracking(tracking);///发送tracking
                    }));
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the lookups, the dialog or ForceStart are logged and swallowed,
                // so the caller gets no failure signal.
                LogHelper.UILogger.Error("StartOneJobCommand", ex);
            }
        }

        /// <summary>
        /// 获取作业
        /// </summary>
        public static Job GetJobByID(string id)
        {
            Job tmpJob = null;
            // A null or empty ID returns null without touching the job lists.
            if (string.IsNullOrEmpty(id))
            {
                return tmpJob;
            }

            //判断是否是备份作业
            tmpJob = UIJobManagerInstance.BackupJobList.FirstOrDefault(t => string.Compare(t.JobID, id, true) == 0);
            // The lists are searched in a fixed order: backup, then sync, then mobile backup.
            // string.Compare with ignoreCase true makes "ab" match "AB", and the first match in
            // the first list that has one wins.
            if (tmpJob != null)
            {
                return tmpJob;
            }

            //判断是否是同步作业
            tmpJob = UIJobManagerInstance.SyncJobList.FirstOrDefault(t => (string.Compare(t.JobID, id, true) == 0));
            if (tmpJob != null)
            {
                return tmpJob;
            }

            //判断是否是手机备份
            tmpJob = UIJobManagerInstance.MobileBackupJobList.FirstOrDefault(t => string.Compare(t.JobID, id, true) == 0);
            // Returns null when no list holds the ID.
            return tmpJob;
        }

        /// <summary>
        /// 获取已选择的BackupJob
        /// </summary>
        /// <returns></returns>
        public static BackupJob GetSelectedBackupJobByID()
        {
            BackupJob tmpJob = null;
            // The ID comes from the cached "SelectedJobID" setting, which defaults to an empty
            // string and then returns null below.
            string id = AppSettings.Instance.GetCachedSetting("SelectedJobID", string.Empty).ToString();
            if (string.IsNullOrEmpty(id))
            {
                return tmpJob;
            }

            // Only the backup list is searched, so a selected ID that belongs to a sync or mobile
            // job yields null.
            tmpJob = UIJobManagerInstance.BackupJobList.FirstOrDefault(t => (string.Compare(t.JobID, id, true) == 0));

            return tmpJob;
        }


        /// <summary>
        /// 根据JOB的类型，获取展示的Header Icon
        /// </summary>
        /// <param name="backupJob"></param>
        /// <returns></returns>
        public static ImageSource GetHeaderIconByBackupjob(BackupJob backupJob)
        {
            ImageSource img = null;
            // A null job yields a null image.
            if (backupJob != null)
            {
                JobType jobType = backupJob.Type;
                switch (jobType)
                {
                    case JobType.Data:
                        {
                            JobTarget type = backupJob.JobTarget;
                            switch (type)
                            {
                                case JobTarget.OnlineStorage:
                                    {
                                        img = ResourceProvider.LoadImageSource("IMG_BACKUP_STEPONLINE");
                                        break;
                                    }
                                // LocalMachine and every target other than OnlineStorage share
                                // this branch; IsCopyBackup chooses the copy image over the
                                // snapshot image.
                                case JobTarget.LocalMachine:
                                default:
                                    {
                                        if (backupJob.ExtendJobTarget.IsCopyBackup)
                                        {
                                            img = ResourceProvider.LoadImageSource("IMG_BACKUP_STEPCOPY");
                                        }
                                        else
                                        {
                                            img = ResourceProvider.LoadImageSource("IMG_BACKUP_STEPSNOPSHOT");
                                        }
                                        break;
                                    }
                            }
                            break;
                        }
                    case JobType.Sync:
                        {
                            img = ResourceProvider.LoadImageSource("IMG_BACKUP_STEPSYNC");
                            break;
                        }
                    // System, BMR and any other type leave img null, so callers must cope with a
                    // missing icon.
                    case JobType.System:
                    case JobType.BMR:
                    default:
                        break;
                }
            }

            return img;
        }


        /// <summary>
        /// Job型转换为NeroGuidRunOperation属性
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Tuple<int, int, int, int> JobTypeToEllemexGuideRunOperation(JobType type)
        {
            int level_one = 0;
            int level_two = 0;
            int level_three = 0;
            int level_four = 0;
            // Levels three and four always stay 0; only the first two levels change with the job
            // type.
            switch (type)
            {
                // System, Data and BMR all map to the same pair, so Data gives (Backup, RunBackup,
                // 0, 0).
                case JobType.System:
                case JobType.Data:
                case JobType.BMR:
                    {
                        level_one = (int)EllemexGuideRunOperation.Backup;
                        level_two = (int)EllemexGuideBackupOperation.RunBackup;
                        break;
                    }
                case JobType.Custom:
                    {
                        level_one = (int)EllemexGuideRunOperation.Restore;
                        level_two = (int)EllemexGuideRestoreOperation.RunRestore;
                        break;
                    }
                case JobType.Sync:
                    {
                        level_one = (int)EllemexGuideRunOperation.Sync;
                        level_two = (int)EllemexGuideSyncOperation.RunSync;
                        break;
                    }
                // An unrecognized type sets only level one to Unknown and leaves level two at 0.
                default:
                    level_one = (int)EllemexGuideUnknownOperation.Unknown;
                    break;
            }

            return new Tuple<int, int, int, int>(level_one, level_two, level_three, level_four);
        }


        /// <summary>
        /// Job型转换为NeroGuideCancelOperation属性
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Tuple<int, int, int, int> JobTypeToEllemexGuideCancelOperation(JobType type)
        {
            int level_one = 0;
            int level_two = 0;
            int level_three = 0;
            int level_four = 0;
            // Uses the same type groups as the run mapping but picks the cancel operation for
            // level two, so Sync gives (Sync, CancelSync, 0, 0).
            switch (type)
            {
                case JobType.System:
                case JobType.Data:
                case JobType.BMR:
                    {
                        // Level one still takes its value from EllemexGuideRunOperation; only
                        // level two switches to the cancel operation.
                        level_one = (int)EllemexGuideRunOperation.Backup;
                        level_two = (int)EllemexGuideBackupOperation.CancelBackup;
                        break;
                    }
                case JobType.Custom:
                    {
                        level_one = (int)EllemexGuideRunOperation.Restore;
                        level_two = (int)EllemexGuideRestoreOperation.CancelRestore;
                        break;
                    }
                case JobType.Sync:
                    {
                        level_one = (int)EllemexGuideRunOperation.Sync;
                        level_two = (int)EllemexGuideSyncOperation.CancelSync;
                        break;
                    }
                default:
                    level_one = (int)EllemexGuideUnknownOperation.Unknown;
                    break;
            }

            return new Tuple<int, int, int, int>(level_one, level_two, level_three, level_four);
        }

    }
}
