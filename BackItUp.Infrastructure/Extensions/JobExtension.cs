/*
 * Extension and static helpers that turn a Job's state into UI text and decisions, with most
 * wording loaded through ResourceProvider. GetEstimatedTime returns remaining-time text and,
 * through its ref argument, a RefreshFrequencyType that callers later pass with their last update
 * time to IsNeedRefreshEstimatedTimeOnUI. HandleSpecialError sends write failures into a recovery
 * path that asks for a new target folder until one is reachable, then cleans stale history, saves
 * the job, starts or defers it, and publishes UpdateJobSourcesEvent. Password checks either
 * compare the stored option password or have the engine validate it against an older job file.
 */
using System;
using BackItUp.Infrastructure.CommonUtility;
using BIUCore.Database;
using BIUCore.Error;
using BIUCore.Models;
using LocalFileRestore;
using BackItUp.NLogger;
using Utilities.Common;
using System.IO;
using static BIUCore.DataManager;
using BIUCore.Cloud;
using CommonServiceLocator;
using BackItUp.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using BIUCore.Migration;
using NBEngineLib;
using BackItUp.Theme;
using BackItUp.Infrastructure.Models;

namespace BackItUp.Infrastructure.Extensions
{
    public static class JobExtension
    {
        /// <summary>
        /// How often remaining-time text should be rebuilt; GetEstimatedTime picks a value and
        /// IsNeedRefreshEstimatedTimeOnUI reads it. None never refreshes and Immediate always does.
        /// </summary>
        public enum RefreshFrequencyType
        {
            None = 0,
            Immediate,
            Every1Minute,
            Every15Minutes,
            Every30Minutes
        }

        /// <summary>
        /// Check a job real running, but it may is Indexing
        /// </summary>
        public static bool GetIsJobRealRunning(this Job job)
        {
            // Only the engine RunningState counts here, so a job whose UI shows indexing but whose
            // RunningState is not Running returns false; a null job or status also gives false.
            if (job != null && job.JobStatus != null && job.JobStatus.RunningState == JobState.JobState_Running)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Job status is indexing
        /// </summary>
        public static bool GetIsPreIndexing(this Job job)
        {
            // Reads the UI state rather than RunningState, so this can be true while
            // GetIsJobRealRunning is false.
            if (job != null && job.JobStatus != null && job.JobStatus.UIState == UIJobState.UI_JOB_STATE_INDEXING)
            {
                return true;
            }
            return false;
        }
        

        /// <summary>
        /// Job such as scheduled job which maybe status is backup deleted and running
        /// </summary>
        public static bool GetIsJobRunningOrIndexing(this Job job)
        {
            if (job == null || job.JobStatus == null)
            {
                return false;
            }
            // Relies on the numeric order of UIJobState values: every state at or above 20 counts
            // as running or indexing, so renumbering or reordering that enum changes this result.
            if ((int)job.JobStatus.UIState < 20)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a coarse relative label for a full timestamp, picking the largest unit that fits.
        /// Months count as 30 days and years as 365, and each count is truncated, so 40 days back
        /// gives "1 months ago" and 59 seconds back gives "Right now".
        /// </summary>
        public static string GetCustomTimeCompareToNowDetail(DateTime time)
        {
            string formatDateTime = string.Empty;

            // The full time is compared, so three hours earlier today gives 10800 and a time later
            // today or tomorrow a negative value above -86400.
            long sencondsTotal = (long)(DateTime.Now - time).TotalSeconds;

            // Unit lengths in seconds, used both as range bounds and as divisors in the branches
            // below.
            long minutes = 60;
            long hours = minutes * 60;
            long days = hours * 24;
            long weeks = days * 7;
            long Months = days * 30;
            long Years = days * 365;


            // Up to a day ahead reads "tomorrow"; future dates further on fall to the plain date
            // format.
            if (sencondsTotal < 0 && sencondsTotal > -days)
            {
                formatDateTime = ResourceProvider.LoadString("IDS_TOMORROW");
            }
            else if (sencondsTotal >= Years)
            {
                int age = (int)(sencondsTotal / Years);
                formatDateTime = string.Format("{0} years ago", age);
            }
            else if (sencondsTotal < Years && sencondsTotal >= Months)
            {
                int month = (int)(sencondsTotal / Months);
                formatDateTime = string.Format("{0} months ago", month);
            }
            else if (sencondsTotal < Months && sencondsTotal >= weeks)
            {
                int week = (int)(sencondsTotal / weeks);
                formatDateTime = string.Format("{0} weeks ago", week);
            }
            else if (sencondsTotal < weeks && sencondsTotal >= days)
            {
                int day = (int)(sencondsTotal / days);
                formatDateTime = string.Format("{0} days ago", day);
            }
            else if (sencondsTotal < days && sencondsTotal >= hours)
            {
                int hour = (int)(sencondsTotal / hours);
                formatDateTime = string.Format("{0} hours ago", hour);
            }
            else if (sencondsTotal < hours && sencondsTotal >= minutes)
            {
                int minute = (int)(sencondsTotal / minutes);
                formatDateTime = string.Format("{0} minutes ago", minute);
            }
            else if (sencondsTotal < minutes && sencondsTotal >= 0)
            {
                formatDateTime = "Right now";
            }
            else
            {
                // Reached only for times more than a day ahead, since every non-negative
                // difference is caught by an earlier branch.
                formatDateTime = time.ToString("MM/dd/yyyy");
            }

            return formatDateTime;
        }

        /// <summary>
        /// Compares calendar dates only, so the difference is a whole number of days in seconds and
        /// the time of day is ignored. A date two days back gives 172800 and "2 days ago", one day
        /// back gives the yesterday string, the same day gives the today string, and seven or more
        /// days back gives the MM/dd/yyyy date.
        /// </summary>
        public static string GetCustomTimeCompareToNowSimple(DateTime time)
        {
            string formatDateTime = string.Empty;

            long sencondsTotal = (long)(DateTime.Now.Date - time.Date).TotalSeconds;

            const long days = 60 * 60 * 24;
            const long weeks = days * 7;


            if (sencondsTotal < 0 && sencondsTotal > -days)
            {
                formatDateTime = ResourceProvider.LoadString("IDS_TOMORROW");
            }
            else if (sencondsTotal < weeks && sencondsTotal >= days)
            {
                // Inside the one-to-six-day range, exactly one day back takes the yesterday
                // wording instead of a count.
                if (sencondsTotal < 2 * days && sencondsTotal >= days)
                {
                    formatDateTime = ResourceProvider.LoadString("IDS_YESTERDAY");
                }
                else
                {
                    int day = (int)(sencondsTotal / days);
                    formatDateTime = string.Format("{0} days ago", day);
                }
            }
            else if (sencondsTotal < days && sencondsTotal >= 0)
            {
                formatDateTime = ResourceProvider.LoadString("IDS_TODAY");
            }
            else
            {
                formatDateTime = time.ToString("MM/dd/yyyy");
            }

            return formatDateTime;
        }

        /// <summary>
        /// Like the simple variant it compares dates only, but appends the short time for today,
        /// tomorrow and yesterday. A run yesterday at 18:05 reads as the yesterday string, a space
        /// and the short time. Two to five days back fills [DAYS] in the IDS_DATETIME_DAYSAGO
        /// template. Six or more days back, or dates beyond tomorrow, fall to the short date.
        /// </summary>
        public static string GetCustomTimeCompareToNowDate(DateTime time)
        {
            string formatDateTime = string.Empty;
            TimeSpan span = DateTime.Now.Date - time.Date;
            // Both sides are midnight values, so TotalDays is a whole number here and each range
            // below matches exactly one day count.
            if (span.TotalDays < 1 && span.TotalDays >= 0)
            {
                formatDateTime = ResourceProvider.LoadString("IDS_TODAY");
                formatDateTime += " ";
                formatDateTime += time.ToShortTimeString();
            }
            else if (span.TotalDays < 0 && span.TotalDays >= -1)
            {
                formatDateTime = ResourceProvider.LoadString("IDS_TOMORROW");
                formatDateTime += " ";
                formatDateTime += time.ToShortTimeString();
            }
            else if (span.TotalDays < 2 && span.TotalDays >= 1)
            {
                formatDateTime = ResourceProvider.LoadString("IDS_YESTERDAY");
                formatDateTime += " ";
                formatDateTime += time.ToShortTimeString();
            }
            else if (span.TotalDays < 6 && span.TotalDays >= 1)
            {
                formatDateTime = ResourceProvider.LoadString("IDS_DATETIME_DAYSAGO").Replace("[DAYS]", ((int)span.TotalDays).ToString());
            }
            else
            {
                formatDateTime = time.ToShortDateString();
            }

            return formatDateTime;
        }

        /// <summary>
        /// Picks the canceled wording for JobRunAsMyDefine schedules and the aborted wording
        /// otherwise, placing the relative date from GetCustomTimeCompareToNowDate into [DATETIME].
        /// job and its JobScheduleOption must not be null.
        /// </summary>
        public static string GetFormattedUserAbortTime(this Job job, DateTime time)
        {
            string formattedTime = string.Empty;
            string timeStr = GetCustomTimeCompareToNowDate(time);

            if (job.JobScheduleOption.ScheduleType == JobScheduleType.JobRunAsMyDefine)
            {
                formattedTime = ResourceProvider.ReplacePlaceHolder(ResourceProvider.LoadString("IDS_HOME_STATUS_LAST_BACKUP_CANCELED_EX"), "[DATETIME]", timeStr);
            }
            else
            {
                formattedTime = ResourceProvider.ReplacePlaceHolder(ResourceProvider.LoadString("IDS_HOME_STATUS_LAST_BACKUP_ABORTED_EX"), "[DATETIME]", timeStr);
            }

            return formattedTime;
        }

        public static string GetFormattedTime(this Job job, DateTime time)
        {
            string formattedTime = string.Empty;
            // If it is DateTime.MinValue means the job run at never backup.
            if (time.Equals(DateTime.MinValue))
            {
                return ResourceProvider.LoadString("IDS_HOME_STATUS_NO_BACKUP");
            }

            string timeStr = GetCustomTimeCompareToNowDate(time);

            // Status show text when the job run as scheduled.
            if (job.JobScheduleOption.ScheduleType == JobScheduleType.JobRunAsMyDefine)
            {
                // This resource is filled with string.Format, so it must use a {0} placeholder,
                // while the other branch replaces a [DATETIME] token; changing either resource
                // string requires keeping its placeholder style.
                formattedTime = string.Format(ResourceProvider.LoadString("IDS_HOME_STATUS_LAST_BACKUP_AT"), timeStr);
            }
            else
            {
                formattedTime = ResourceProvider.ReplacePlaceHolder(ResourceProvider.LoadString("IDS_HOME_STATUS_LAST_BACKUP_COMPLETED_EX"), "[DATETIME]", timeStr);
            }

            return formattedTime;
        }

        /// <summary>
        /// Returns true only when the job has a file path, the version is a real job version, and
        /// the password matches. Version 3 data compares against the password already held in
        /// option. Other versions load the old job file through the migration parser and let the
        /// engine judge the password, copying it into option.Password on success. Parser or engine
        /// failures are logged at debug level and yield false.
        /// </summary>
        public static bool IsCorrectPassword(this BIUCore.Models.Job job, string password, BackupOption option, LocalFileRestore.DataVersion version)
        {
            bool isOk = false;

            if (!string.IsNullOrEmpty(job.JobFilePath) &&
                version != DataVersion.DataVersion_NOTAJOB)
            {
                #region [ Apply Old Mig Logic - Ver.3.1 data]
                if (version == DataVersion.DataVersion_V3_CURRENT ||
                    version == DataVersion.DataVersion_V3_Mig)
                {
                    // Case-sensitive comparison against the stored password.
                    if (string.Compare(option.Password, password, false) == 0)
                    {
                        isOk = true;
                    }
                }
                #endregion
                else
                {
                    try
                    {
                        MigratedJob mJob = BaseMigration.ParseOldJob(READ_DATA_TYPES.RDATA_FILE_READ,
                                            job.JobFilePath, true);
                        if (mJob.JobData != null)
                        {
                            // The candidate password is set on the parsed job data first, so the
                            // validity property read next reflects that candidate.
                            mJob.JobData.SetProperty(NB_JOBDATA_PROPERTY_TYPE.NB_JOBDATA_PROPERTY_PASSWORD, password);
                            isOk = mJob.JobData.GetProperty(NB_JOBDATA_PROPERTY_TYPE.
                                                        NB_JOBDATA_PROPERTY_IS_PASSWORD_VALID);
                            if (isOk)
                            {
                                option.Password = password;
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.UILogger.Debug("IsCorrectPassword ", ex);
                    }

                }
            }

            return isOk;
        }
        /// <summary>
        /// BackupJob variant that chooses its path from the job file itself: old-format files go
        /// through the migration parser and engine validation, and any other job compares
        /// job.Option.Password case-sensitively. If the old-format check fails or throws, the
        /// result stays false; the plain comparison is not tried afterwards.
        /// </summary>
        public static bool IsCorrectPassword(this BIUCore.Models.BackupJob job, string password)
        {
            bool isOldFormat = false;
            bool isCorrectPassword = false;

            if (!string.IsNullOrEmpty(job.JobFilePath) && RestorePointManager.IsOldJobFormat(job.JobFilePath))
            {
                isOldFormat = true;
                try
                {
                    MigratedJob mJob = BaseMigration.ParseOldJob(READ_DATA_TYPES.RDATA_FILE_READ,
                                        job.JobFilePath, true);
                    if (mJob.JobData != null)
                    {
                        mJob.JobData.SetProperty(NB_JOBDATA_PROPERTY_TYPE.NB_JOBDATA_PROPERTY_PASSWORD, password);
                        isCorrectPassword = mJob.JobData.GetProperty(NB_JOBDATA_PROPERTY_TYPE.
                                                                    NB_JOBDATA_PROPERTY_IS_PASSWORD_VALID);
                        if (isCorrectPassword)
                        {
                            job.Option.Password = password;
                        }

                    }

                }
                catch (Exception ex)
                {
                    LogHelper.UILogger.Debug("IsCorrectPassword ", ex);
                }
            }

            // An empty JobFilePath also lands here, since the old-format branch is skipped for it.
            if (!isOldFormat && string.Compare(job.Option.Password, password, false) == 0)
            {
                isCorrectPassword = true;
            }

            return isCorrectPassword;
        }
        
        /// <summary>
        /// Turns a remaining-time span into resource text and, through the ref argument, the
        /// refresh rate the caller should use for that text; every path assigns
        /// refreshFrequencyType. Spans under 4 hours refresh every minute, 4 to 24 hours every 15
        /// minutes, and a day or more every 30 minutes.
        /// </summary>
        public static string GetEstimatedTime(TimeSpan span, ref RefreshFrequencyType refreshFrequencyType)
        {
            string strEstimatedTime = string.Empty;            

            // A zero span returns empty text with Immediate, so the next
            // IsNeedRefreshEstimatedTimeOnUI call refreshes at once. A negative span is not zero
            // and falls into the less-than-one-minute branch.
            if (0 == span.TotalSeconds)
            {
                refreshFrequencyType = RefreshFrequencyType.Immediate;
                return strEstimatedTime;
            }

            if (span.TotalMinutes < 1)
            {
                refreshFrequencyType = RefreshFrequencyType.Every1Minute;
                strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_LESSTHAN1M");
            }
            else if (span.TotalMinutes >= 1 && span.TotalHours < 1)
            {
                refreshFrequencyType = RefreshFrequencyType.Every1Minute;
                // The first test matches exactly 60 seconds; the second catches spans such as 1
                // minute 40 seconds, whose Minutes component is 1. Seconds are dropped, so 9
                // minutes 59 seconds reads as 9 minutes.
                if (1 == span.TotalMinutes)
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_1_MINUTE");
                }
                else if (1 == span.Minutes)
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_1_MINUTE");
                }
                else
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_MINUTES").Replace("[MINUTES]", span.Minutes.ToString());
                }
            }
            else if (span.TotalHours >= 1 && span.TotalHours < 4)
            {
                // Hours and Minutes are components of the span, so 2 hours 30 minutes takes the
                // hours-and-minutes template with [HOURS]=2 and [MINUTES]=30, while 1 hour 1
                // minute takes its own singular template.
                refreshFrequencyType = RefreshFrequencyType.Every1Minute;
                //if reminder hours equal 1, then if exist mintues should add one more 'minute' unit to avoid confusion.   
                if (1 == span.Hours && span.Minutes == 0)
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_1_HOUR");
                }
                else if (1 == span.Hours && 1 == span.Minutes)
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_1_HOUR_1_MINUTE");
                }
                else if (1 == span.Hours && span.Minutes > 1)
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_1_HOUR_MINUTES").Replace("[MINUTES]", span.Minutes.ToString());
                }
                else if (span.Hours > 1 && span.Minutes == 0)
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_HOURS").Replace("[HOURS]", span.Hours.ToString());
                }
                else if (span.Hours > 1 && 1 == span.Minutes)
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_HOURS_1_MINUTE").Replace("[HOURS]", span.Hours.ToString());
                }
                else if (span.Hours > 1 && span.Minutes > 1)
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_HOURSMINUTES").Replace("[HOURS]", span.Hours.ToString()).Replace("[MINUTES]", span.Minutes.ToString());
                }
                else
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_HOURSMINUTES").Replace("[HOURS]", span.Hours.ToString()).Replace("[MINUTES]", span.Minutes.ToString());
                }

            }
            else if (span.TotalHours >= 4 && span.TotalHours < 24)
            {
                // From 4 hours up only whole hours are shown: 5 hours 40 minutes reads as 5 hours
                // because the Hours component is truncated.
                refreshFrequencyType = RefreshFrequencyType.Every15Minutes;
                strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_HOURS").Replace("[HOURS]", span.Hours.ToString());
            }
            else if (span.TotalHours >= 24)
            {
                // Day and hour components choose the template and minutes are dropped: 1 day 3
                // hours uses the one-day template with [HOURS]=3, and 3 days 0 hours uses the
                // days-only template with [DAYS]=3.
                refreshFrequencyType = RefreshFrequencyType.Every30Minutes;
                if (1 == span.Days && span.Hours == 0)
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_1_DAY");
                }
                else if (1 == span.Days && 1 == span.Hours)
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_1_DAY_1_HOUR");
                }
                else if (1 == span.Days && span.Hours > 1)
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_1_DAYS_HOURS").Replace("[HOURS]", span.Hours.ToString());
                }
                else if (span.Days > 1 && span.Hours == 0)
                {                    
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_DAYS").Replace("[DAYS]", span.Days.ToString());
                }
                else if (span.Days > 1 && 1 == span.Hours)
                {                    
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_DAYS_1_HOUR").Replace("[DAYS]", span.Days.ToString());
                }
                else if (span.Days > 1 && span.Hours > 1)
                {                    
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_DAYSHOURS").Replace("[DAYS]", span.Days.ToString()).Replace("[HOURS]", span.Hours.ToString());
                }
                else
                {
                    strEstimatedTime = ResourceProvider.LoadString("IDS_REMAININGTIME_DAYSHOURS").Replace("[DAYS]", span.Days.ToString()).Replace("[HOURS]", span.Hours.ToString());
                }

            }  

            return strEstimatedTime;
        }

        /// <summary>
        /// Pairs with GetEstimatedTime: given the frequency it returned and when the text was last
        /// shown, returns whether enough time has passed. Every15Minutes with a last update 10
        /// minutes ago gives false, and 15 or more minutes gives true. Values outside the enum keep
        /// the default of true.
        /// </summary>
        public static bool IsNeedRefreshEstimatedTimeOnUI(RefreshFrequencyType refreshFrequencyType, DateTime lastUpdateTime)
        {
            bool isNeedRefresh = true;
            TimeSpan passedTime = DateTime.Now.Subtract(lastUpdateTime);
            switch (refreshFrequencyType)
            {
                case RefreshFrequencyType.None:
                    isNeedRefresh = false;
                    break;
                case RefreshFrequencyType.Immediate:
                    isNeedRefresh = true;
                    break;
                case RefreshFrequencyType.Every1Minute:
                    if (passedTime.TotalMinutes >= 1)
                    {
                        isNeedRefresh = true;
                    }
                    else
                    {
                        isNeedRefresh = false;
                    }
                    break;
                case RefreshFrequencyType.Every15Minutes:
                    if (passedTime.TotalMinutes >= 15)
                    {
                        isNeedRefresh = true;
                    }
                    else
                    {
                        isNeedRefresh = false;
                    }
                    break;
                case RefreshFrequencyType.Every30Minutes:
                    if (passedTime.TotalMinutes >= 30)
                    {
                        isNeedRefresh = true;
                    }
                    else
                    {
                        isNeedRefresh = false;
                    }
                    break;
                default:
                    break;
            }
            return isNeedRefresh;
        }

        /// <summary>
        /// Returns true when the error is one this method takes over, which is only the two
        /// write-failure codes; the recovery path then runs before returning, and true is returned
        /// whatever its outcome. A null job or null error returns false.
        /// </summary>
        public static bool HandleSpecialError(this Job job)
        {
            bool isHandled = true;

            if (job == null || job.Error == null)
            {
                return false;
            }
            ErrorCode ec = job.Error.ErrorCode;

            //HDD Output target has been disconnected from users' PC, as a result, 
            //the backup path is not available.
            if (ec == ErrorCode.WRITE_OBJECT_FAILED || ec == ErrorCode.WRITE_OBJECT_FOLDER_FAILED)
            {
                // A job that is not a BackupJob becomes null here; the handler then returns at
                // once and the result is still true.
                HandleHDDTargetNotExistError(job as BackupJob);
            }
            else
            {
                isHandled = false;
            }
            return isHandled;
        }
        /// <summary>
        /// Lets the user pick a replacement target folder, retrying until the target is reported
        /// accessible, then persists and starts the job. Leaving the dialog without an existing
        /// folder stops the whole recovery without saving, starting or publishing anything, though
        /// bkJob.TargetPath keeps any folder chosen in an earlier pass.
        /// </summary>
        private static void HandleHDDTargetNotExistError(BackupJob bkJob)
        {
            #region Check input param
            LogHelper.UILogger.Info("HandleHDDTargetNotExistError");
            if (bkJob == null)
            {
                return;
            }
            #endregion

            bool isTargetAccessible = false;
            string newTargetFolder = string.Empty;
            do
            {
                newTargetFolder = ShowMissingTargetFolderDialog(bkJob.TargetPath, bkJob.JobName);                
                LogHelper.UILogger.InfoFormat("User select new path:{0}", newTargetFolder);
                // An empty string from a declined or failed dialog is not an existing directory,
                // so this is also the exit for cancellation.
                if (!Directory.Exists(newTargetFolder))
                {
                    LogHelper.UILogger.InfoFormat("User select new path:{0} is not existed", newTargetFolder);
                    return;
                }

                bkJob.TargetPath = newTargetFolder;
                DriveType driveType = NBEngineInstance.Instance.GetDriverType(newTargetFolder);
                LogHelper.UILogger.InfoFormat("GetDriverType = {0}", driveType);
                // Fixed, network and removable drives map to logical, network and USB targets and
                // refresh the disk info; any other drive type keeps the job's previous JobTarget.
                switch (driveType)
                {
                    case DriveType.Fixed:
                        bkJob.JobTarget = JobTarget.Target_Logical;
                        BackupJob.FillTargetPathLogicalDiskInfo(bkJob);
                        break;
                    case DriveType.Network:
                        bkJob.JobTarget = JobTarget.Target_Network;
                        BackupJob.FillTargetPathLogicalDiskInfo(bkJob);
                        break;
                    case DriveType.Removable:
                        bkJob.JobTarget = JobTarget.Target_USB;
                        BackupJob.FillTargetPathLogicalDiskInfo(bkJob);
                        break;
                    default:
                        break;
                }

                // The loop shows the dialog again whenever the chosen folder exists but the job
                // still cannot reach it.
                isTargetAccessible = BackupJob.IsTargetAccessible(bkJob);
            } while (!isTargetAccessible);

            LogHelper.UILogger.InfoFormat("New target {0} can access, using this folder", newTargetFolder);
            // Runs before SaveJob, so the job passed to it already has LastBackupFile cleared when
            // the old backup file is gone.
            CheckAndCleanHistoryRecord(bkJob);

            #region Save New Setting Job
            UIJobManagerInstance.SaveJob(bkJob);
            #endregion

            #region Start Job
            // With another job running, this one is marked through SetTempAbortJob instead of
            // being force-started; otherwise it starts, and the callback passed to ForceStart
            // sends the guide tracking item built from the job type.
            if (UIJobManagerInstance.RunningJob != null)
            {
                UIJobManagerInstance.SetTempAbortJob(bkJob);
                LogHelper.UILogger.DebugFormat("HandleHDDTargetNotExistError, has Running job, set this job as SetTempAbortJob, Job:{0}", bkJob);
            }
            else
            {
                UIJobManagerInstance.ForceStart(bkJob, () => {
                    var item = JobUtility.JobTypeToEllemexGuideRunOperation(bkJob.Type);
                    EllemexAPIWrapper.EllemexGuideHelper.SendEllemexGuideTracking(new Models.EllemexGuideTracking(item.Item1, item.Item2, item.Item3, item.Item4));

                });
            }
            #endregion

            #region Refresh source list
            // A missing service or a failing subscriber here is logged rather than propagated to
            // HandleSpecialError's caller, after the save and start above have already happened.
            try
            {
                IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                if (eventAggregator != null)
                {
                    eventAggregator.GetEvent<UpdateJobSourcesEvent>().Publish(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.UILogger.Error("Publish event failed", ex);
            }
            #endregion
        }
        /// <summary>
        /// Shows a yes/no task dialog with the job name and old path filled into the [JOB_NAME] and
        /// [JOB_TARGET_PATH] tokens, and opens a folder browser only when the result is true. Any
        /// other result or an exception returns an empty string.
        /// </summary>
        private static string ShowMissingTargetFolderDialog(string targetFolder, string jobName)
        {
            string strNewTargetFolder = string.Empty;
            try
            {
                string caption = ResourceProvider.LoadString("IDS_SELECT_NEW_TARGET_CAPTION");
                string description = ResourceProvider.LoadString("IDS_SELECT_NEW_TARGET_DESCRIPTION");
                string yesButtonText = ResourceProvider.LoadString("IDS_SELECT_NEW_TARGET_YES");
                string noButtonText = ResourceProvider.LoadString("IDS_SELECT_NEW_TARGET_NO");
                string stgDefinedLinkText = null;
                #region Update the string
                caption = caption.Replace("[JOB_NAME]", jobName);
                description = description.Replace("[JOB_TARGET_PATH]", targetFolder);
                description = description.Replace("[JOB_NAME]", jobName);
                #endregion

                #region Show dialog
                bool? result = TaskDialogHelper.ShowTaskDialog(caption, description,
                yesButtonText, noButtonText, stgDefinedLinkText);

                if (result.HasValue && result.Value == true)
                {
                    strNewTargetFolder = PathHelper.BrowseFolder(caption, string.Empty);
                }
                #endregion
            }
            catch (Exception exp)
            {
                LogHelper.UILogger.Error("ShowMissingTargetFolderDialog", exp);
            }
            return strNewTargetFolder;
        }

        /// <summary>
        /// Acts only when a last backup is recorded and its NbixFilePath no longer exists; it then
        /// clears that job's database records and drops LastBackupFile, leaving jobs whose file is
        /// present untouched.
        /// </summary>
        private static void CheckAndCleanHistoryRecord(BackupJob bkJob)
        {
            LogHelper.UILogger.InfoFormat("CheckAndCleanHistoryRecord, Job={0}", bkJob);
            if (bkJob.LastBackupFile != null && !File.Exists(bkJob.LastBackupFile.NbixFilePath))
            {
                LogHelper.UILogger.InfoFormat("database.CleanDatabaseRecords, Job={0}", bkJob);
                var database = new BackupDatabase(bkJob.JobID);
                database.CleanDatabaseRecords();
                bkJob.LastBackupFile = null;
            }
        }

        /// <summary>
        /// Returns empty text for anything that is not a BackupJob. Optical targets report the
        /// step: copying and compressing show overall progress with a label, burning shows overall
        /// progress plus the burning phase and its own percent, and other steps give empty text.
        /// Other targets read like "45%, 120 / 300 files", with the unit chosen singular or plural
        /// by TotalCount. A formatting failure, such as a null JobStatus, is logged and empty text
        /// is returned.
        /// </summary>
        public static string GetBackupJobProgressDescription(this Job job)
        {
            string progressDecription = string.Empty;
            BackupJob bkJob = job as BackupJob;
            if (bkJob == null)
            {
                return progressDecription;
            }

            try
            {
                #region Optical Disc 
                if (bkJob.JobTarget == JobTarget.Target_Optical)
                {
                    switch (bkJob.JobStatus.ODDBackupStep)
                    {
                        case ODDBackupStep.ODDBS_COPYING:
                            progressDecription = string.Format("{0}%, {1}", bkJob.JobStatus.Progress,
                                                    ResourceProvider.LoadString("IDS_COPYING"));
                            break;
                        case ODDBackupStep.ODDBS_COMPRESSINGISO:
                            progressDecription = string.Format("{0}%, {1}", bkJob.JobStatus.Progress,
                                                    ResourceProvider.LoadString("IDS_COMPRESSING"));
                            break;
                        case ODDBackupStep.ODDBS_BURNING:
                            progressDecription = string.Format("{0}%, {1} {2}%", bkJob.JobStatus.Progress,
                                                  bkJob.JobStatus.BurningPhase, bkJob.JobStatus.BurningPhaseProgress);
                            break;
                        default:
                            break;
                    }
                    return progressDecription;
                }
                #endregion

                progressDecription = string.Format("{0}%, {1} / {2} {3}", job.JobStatus.Progress, bkJob.JobStatus.FinishedCount,
                                     job.JobStatus.TotalCount, Utility.GetSingularOrPluralString(job.JobStatus.TotalCount, "IDS_1_FILE", "IDS_N_FILES"));
            }
            catch (Exception ex)
            {
                LogHelper.UILogger.Error("GetBackupJobProgressDescription exception", ex);
            }
            return progressDecription;
        }

        /// <summary>
        /// Same format as the non-optical backup case, such as "45%, 120 / 300 files", for SyncJob
        /// only; other jobs and formatting failures give empty text.
        /// </summary>
        public static string GetSyncJobProgressDescription(this Job job)
        {
            string progressDecription = string.Empty;
            SyncJob syncJob = job as SyncJob;
            if (syncJob == null)
            {
                return progressDecription;
            }

            try
            {
                progressDecription = string.Format("{0}%, {1} / {2} {3}", job.JobStatus.Progress, syncJob.JobStatus.FinishedCount,
                                     job.JobStatus.TotalCount, Utility.GetSingularOrPluralString(job.JobStatus.TotalCount, "IDS_1_FILE", "IDS_N_FILES"));
            }
            catch (Exception ex)
            {
                LogHelper.UILogger.Error("GetSyncJobProgressDescription exception", ex);
            }
            return progressDecription;
        }

        #region Delete Job Task dialog (UI)
        /// <summary>
        /// Throws ArgumentNullException for a null job. Sync jobs get no keep-backups choice, so
        /// isKeepBackups is always true, and the dialog result is returned unchanged with the job
        /// name formatted into the description.
        /// </summary>
        public static bool? ShowDeleteJobTaskDialog(this SyncJob jobData, out bool isKeepBackups)
        {
            if (jobData == null)
            {
                throw new ArgumentNullException("Can't be null for ShowDeleteJobTaskDialog");
            }
            string caption = ResourceProvider.LoadString("IDS_CONFIRM_PLEASE");
            //Since UI change the caption hyper link will be removed
            string description = string.Format(ResourceProvider.LoadString("IDS_CONFIRM_DELETE_SYNC_JOB_DESC"), jobData.JobName);

            string yesButtonText = ResourceProvider.LoadString("IDS_DELETEJOB_YES");
            string noButtonText = ResourceProvider.LoadString("IDS_DELETEJOB_NO");
            isKeepBackups = true;
            return TaskDialogHelper.ShowTaskDialog(caption, description,
                                    yesButtonText, noButtonText, string.Empty);
        }

        /// <summary>
        /// Optical and online targets show the plain dialog, so isKeepBackups stays true; every
        /// other target uses the dialog overload that also reports the keep-backups choice through
        /// isKeepBackups.
        /// </summary>
        public static bool? ShowDeleteJobTaskDialog(this BackupJob jobData, out bool isKeepBackups)
        {
            if (jobData == null)
            {
                throw new ArgumentNullException("Can't be null for ShowDeleteJobTaskDialog");
            }
            bool isKeepBackupToBeSelectedCheckBox =
                jobData.JobTarget == JobTarget.Target_Optical || jobData.JobTarget == JobTarget.Target_Online;

            string caption = ResourceProvider.LoadString("IDS_CONFIRM_PLEASE");

            //Since UI change the caption hyper link will be removed
            string description = ResourceProvider.LoadString("IDS_DELETEJOB_DESCRIPTION") + "\r\n\r\n"
                + ResourceProvider.LoadString("IDS_DELETEJOB_HEADING");

            string yesButtonText = ResourceProvider.LoadString("IDS_DELETEJOB_YES");
            string noButtonText = ResourceProvider.LoadString("IDS_DELETEJOB_NO");
            isKeepBackups = true;
            bool? result = null;
            if (!isKeepBackupToBeSelectedCheckBox)
            {
                result = TaskDialogHelper.ShowTaskDialog(caption, description,
                                                        yesButtonText, noButtonText, string.Empty,
                                                        2, true, out isKeepBackups);
            }
            else
            {
                result = TaskDialogHelper.ShowTaskDialog(caption, description,
                                                        yesButtonText, noButtonText, string.Empty);
            }
            return result;
        }

        /// <summary>
        /// Tells the user that the job stays in the list because deleting it failed, by an error
        /// code (error is null) or by the worker's exception.
        /// </summary>
        public static void ShowDeleteJobFailedTaskDialog(this Job jobData, Exception error)
        {
            LogHelper.UILogger.Error("Delete job failed: " + jobData.JobName, error);
            TaskDialogHelper.ShowTaskDialog(ResourceProvider.LoadString("IDS_DELETE_STR"),
                string.Format(ResourceProvider.LoadString("IDS_DELETEJOB_FAILED"), jobData.JobName),
                ResourceProvider.LoadString("IDS_OK"), null, null);
        }

        #endregion

        /// <summary>
        /// Builds the web address where the user can view the job's online storage. For the app's
        /// own cloud, GetShortenerUrl's second argument is true only when the signed-in account's
        /// email equals the job's OnlineUserEmail, and a non-empty job email is appended as an
        /// escaped email query parameter so characters such as '+' or '@' survive. The three public
        /// drive services get fixed addresses, and any other target returns empty text.
        /// </summary>
        public static string GetOnlineUrlString(this BackupJob job)
        {
            string webURL = string.Empty;
            string userName = string.Empty;
            switch (job.ExtendJobTarget.OnlineTarget)
            {
                case OnlineTarget.Online_BackItUp:
                    webURL = CloudHelper.GetShortenerUrl(CloudHelper.ShortenerUrlKeyword.IDs_CLOUD_STORAGE, 
                        MyCloudInstance.IsSignedIn && MyCloudInstance.User != null && MyCloudInstance.User.Email == job.Option.OnlineUserEmail,
                        false);
                    userName = job.Option.OnlineUserEmail;
                    if (!string.IsNullOrEmpty(userName))
                    {
                        webURL += "?email=";
                        webURL += Uri.EscapeDataString(userName);
                    }
                    break;
                case OnlineTarget.Online_Google:
                    webURL = "https://drive.google.com/drive/my-drive";
                    break;
                case OnlineTarget.Online_Amazon:
                    webURL = "https://www.amazon.com/clouddrive/";
                    break;
                case OnlineTarget.Online_Microsoft:
                    webURL = "https://onedrive.live.com/?id=root";
                    break;
                default:
                    break;
            }

            return webURL;
        }
    }
}
