/*
 * Keeps backup, sync and mobile jobs in three lists plus a queue and one current run, all guarded
 * by one lock; the list properties hand out copies. ForceStart makes a new JobRun current, cancels
 * the previous run and starts a background thread whose Execute waits for that previous run to end
 * before working. When a run ends, Execute clears it if it is still current, calls the stop
 * callbacks and starts the first queued job through ForceStart. List events and callbacks are
 * raised outside the lock, so a slow handler does not hold it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BIUCore.Error;
using BIUCore.Models;
using NBEngineLib;

namespace BIUCore
{
    public enum JobListChange
    {
        Added,
        Updated,
        Removed
    }

    public class JobListChangedEventArgs : EventArgs
    {
        public JobListChangedEventArgs(Job job, JobListChange change)
        {
            Job = job;
            Change = change;
        }

        public Job Job { get; private set; }

        public JobListChange Change { get; private set; }
    }

    /// <summary>
    /// The program's jobs, in memory, and their runs. One job runs at a time, on a worker thread;
    /// a job queued with SetTempAbortJob starts when the running one ends.
    /// </summary>
    public class UIJobManager
    {
        /// <summary>
        /// Guards the three job lists, the queue, currentRun and each run's IsEnded and
        /// StoppedCallbacks.
        /// </summary>
        private readonly object syncRoot = new object();
        private readonly List<BackupJob> backupJobs = new List<BackupJob>();
        private readonly List<SyncJob> syncJobs = new List<SyncJob>();
        private readonly List<Job> mobileJobs = new List<Job>();
        /// <summary>
        /// Jobs waiting to start, first in first out; SetTempAbortJob adds without duplicates,
        /// ForceStart and ForceStop remove.
        /// </summary>
        private readonly List<Job> queuedJobs = new List<Job>();
        /// <summary>
        /// The run made current by the last ForceStart; set to null when its own Execute ends while
        /// it is still current. Its thread may still be waiting for the run before it.
        /// </summary>
        private JobRun currentRun;

        /// <summary>
        /// Raised, outside the lock, after a job was added, updated or removed.
        /// </summary>
        public event EventHandler<JobListChangedEventArgs> JobListChanged;

        public IList<BackupJob> BackupJobList
        {
            // A snapshot array taken under the lock: it does not follow later changes and its size
            // is fixed.
            get { lock (syncRoot) { return backupJobs.ToArray(); } }
        }

        public IList<SyncJob> SyncJobList
        {
            get { lock (syncRoot) { return syncJobs.ToArray(); } }
        }

        public IList<Job> MobileBackupJobList
        {
            get { lock (syncRoot) { return mobileJobs.ToArray(); } }
        }

        /// <summary>
        /// The job that runs now, or that starts as soon as the one it stopped has ended.
        /// </summary>
        public Job RunningJob
        {
            get { lock (syncRoot) { return currentRun == null ? null : currentRun.Job; } }
        }

        public ErrorCode AddSyncJob(SyncJob job)
        {
            lock (syncRoot)
            {
                // Added without checking its id against the jobs already listed.
                syncJobs.Add(job);
            }
            OnJobListChanged(job, JobListChange.Added);
            return ErrorCode.SUCCESSFUL;
        }

        /// <summary>
        /// Replaces the job of the same id; false when there is none.
        /// </summary>
        public bool UpdateJob(Job job)
        {
            bool isReplaced;
            lock (syncRoot)
            {
                // A BackupJob cast to SyncJob is null and Replace returns false for null, so the
                // sync list is skipped for it; the mobile list is tried with any job, as its
                // element type is Job. The || stops at the first list that held the id.
                isReplaced = Replace(backupJobs, job as BackupJob) || Replace(syncJobs, job as SyncJob) || Replace(mobileJobs, job);
            }
            if (isReplaced)
            {
                OnJobListChanged(job, JobListChange.Updated);
            }
            return isReplaced;
        }

        /// <summary>
        /// Replaces the backup job of the same id, or adds it.
        /// </summary>
        public void SaveJob(BackupJob job)
        {
            // UpdateJob raises Updated when the id exists; otherwise the job is appended and Added
            // is raised, so each call raises one event.
            if (!UpdateJob(job))
            {
                lock (syncRoot)
                {
                    backupJobs.Add(job);
                }
                OnJobListChanged(job, JobListChange.Added);
            }
        }

        /// <summary>
        /// The job's name, or its type's default name, made unique among all other jobs by a
        /// number, e.g. "Sync Job 2".
        /// </summary>
        public string GetUniqueJobName(Job job)
        {
            string name = string.IsNullOrEmpty(job.JobName) ? GetDefaultName(job.Type) : job.JobName;
            HashSet<string> takenNames;
            lock (syncRoot)
            {
                // Names of every job except this one, matched by id so a job keeps its own name
                // free, compared ignoring case: "backup job" blocks "Backup Job".
                takenNames = new HashSet<string>(
                    backupJobs.Cast<Job>().Concat(syncJobs).Concat(mobileJobs).Where(j => j.JobID != job.JobID).Select(j => j.JobName),
                    StringComparer.OrdinalIgnoreCase);
            }

            string uniqueName = name;
            // Example: with "Sync Job" and "Sync Job 2" taken, number 2 gives "Sync Job 2", which
            // is taken, then 3 gives "Sync Job 3", which is returned. The suffix is always added
            // to the base name, not to the previous try.
            for (int number = 2; takenNames.Contains(uniqueName); number++)
            {
                uniqueName = name + " " + number;
            }
            return uniqueName;
        }

        public void ActiveJob(Job job)
        {
            // Only sets the flag; the job is not started.
            job.IsActived = true;
        }

        /// <summary>
        /// Stops another running job and runs this one on a worker thread; started is called on
        /// that thread once the job runs. Nothing happens when the job runs already.
        /// </summary>
        public void ForceStart(Job job, Action started)
        {
            lock (syncRoot)
            {
                JobRun previousRun = currentRun;
                // A reference comparison: another object with the same JobID counts as a different
                // job and does start.
                if (previousRun != null && previousRun.Job == job)
                {
                    return;
                }
                // Taken out of the queue so it does not run a second time after this run ends.
                queuedJobs.Remove(job);
                var run = new JobRun(job);
                // Made current before the thread starts, so RunningJob, ForceStop and a later
                // ForceStart see the new run at once while the old one is still ending.
                currentRun = run;
                if (previousRun != null)
                {
                    // Cancel only signals; the old run may still be inside its work. The new
                    // thread waits on its Ended event, so the two jobs' work does not overlap.
                    previousRun.Cancellation.Cancel();
                }
                var thread = new Thread(() => Execute(run, previousRun, started));
                // A background thread does not keep the process alive, so a run still going at
                // exit is cut off before its end steps.
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// Queues the job to start when the running job ends; starts it now when none runs.
        /// </summary>
        public void SetTempAbortJob(Job job)
        {
            lock (syncRoot)
            {
                // While any run is current, even one still waiting for its predecessor, the job is
                // queued rather than started.
                if (currentRun != null)
                {
                    if (currentRun.Job != job && !queuedJobs.Contains(job))
                    {
                        queuedJobs.Add(job);
                    }
                    return;
                }
            }
            // With no current run the job starts at once, without a started callback.
            ForceStart(job, null);
        }

        /// <summary>
        /// Cancels the job, or takes it out of the queue; stopped is called once it no longer
        /// runs.
        /// </summary>
        public void ForceStop(Job job, Action stopped)
        {
            lock (syncRoot)
            {
                queuedJobs.Remove(job);
                // IsEnded marks a run whose Execute has already taken its callbacks; such a run
                // falls through and stopped is called directly. A job that is not current, such as
                // a run already replaced by ForceStart, also gets stopped at once, though its
                // thread may still be ending.
                if (currentRun != null && currentRun.Job == job && !currentRun.IsEnded)
                {
                    currentRun.Cancellation.Cancel();
                    if (stopped != null)
                    {
                        currentRun.StoppedCallbacks.Add(stopped);
                    }
                    return;
                }
            }
            if (stopped != null)
            {
                // Called on the caller's thread; in the cancel case stopped runs later on the
                // worker thread.
                stopped();
            }
        }

        public ErrorCode DeleteBackupJob(BackupJob job)
        {
            return Delete(backupJobs, job);
        }

        public ErrorCode DeleteSyncJob(SyncJob job)
        {
            return Delete(syncJobs, job);
        }

        private ErrorCode Delete<T>(List<T> jobs, T job) where T : Job
        {
            // A running job is cancelled before it leaves the list; removal does not wait for the
            // run to end.
            ForceStop(job, null);
            bool isRemoved;
            lock (syncRoot)
            {
                isRemoved = jobs.Remove(job);
            }
            if (isRemoved)
            {
                OnJobListChanged(job, JobListChange.Removed);
            }
            // SUCCESS even when the job was not in the list; only the Removed event tells the two
            // apart.
            return ErrorCode.SUCCESS;
        }

        private static bool Replace<T>(List<T> jobs, T job) where T : Job
        {
            // Matched by JobID; a null job, from a failed cast in UpdateJob, gives -1 and so
            // false.
            int index = job == null ? -1 : jobs.FindIndex(j => j.JobID == job.JobID);
            if (index < 0)
            {
                return false;
            }
            jobs[index] = job;
            return true;
        }

        private static string GetDefaultName(JobType type)
        {
            switch (type)
            {
                case JobType.Sync:
                    return "Sync Job";
                case JobType.Mobile:
                    return "Mobile Backup";
                default:
                    return "Backup Job";
            }
        }

        /// <summary>
        /// Waits for the run this one stopped, runs the job and then starts the first queued job.
        /// </summary>
        private void Execute(JobRun run, JobRun previousRun, Action started)
        {
            if (previousRun != null)
            {
                // Blocks this worker until the stopped run has passed its end steps.
                previousRun.Ended.Wait();
            }

            // A run cancelled while waiting skips the job: no status change and no start or end
            // event, but it still goes through the end steps below.
            if (!run.Cancellation.IsCancellationRequested)
            {
                Job job = run.Job;
                JobStatus status = job.JobStatus;
                // Error and counts are reset before RunningState changes, so observers of the
                // start see zeros; each setter raises PropertyChanged on this worker thread.
                job.Error = null;
                status.TotalCount = 0;
                status.FinishedCount = 0;
                status.Progress = 0;
                status.RunningState = JobState.JobState_Running;
                status.UIState = UIJobState.UI_JOB_STATE_RUNNING;
                status.RaiseJobStart();
                if (started != null)
                {
                    // Runs on the worker thread after the start event and before the work.
                    started();
                }

                // A cancel ends the run without an error; JobFailedException keeps its own code,
                // and IO and access errors become WRITE_OBJECT_FAILED.
                try
                {
                    RunJob(job, run.Cancellation.Token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (JobFailedException ex)
                {
                    job.Error = new JobError(ex.ErrorCode);
                }
                catch (IOException)
                {
                    job.Error = new JobError(ErrorCode.WRITE_OBJECT_FAILED);
                }
                catch (UnauthorizedAccessException)
                {
                    job.Error = new JobError(ErrorCode.WRITE_OBJECT_FAILED);
                }

                // Reached after success, cancellation or any caught failure, so the row returns to
                // idle in each of these cases.
                status.RunningState = JobState.JobState_Idle;
                status.UIState = UIJobState.UI_JOB_STATE_IDLE;
                status.RaiseJobEnd();
            }

            Job nextJob = null;
            List<Action> stoppedCallbacks;
            lock (syncRoot)
            {
                // Marked ended under the lock so ForceStop adds no more callbacks, and the list
                // taken here can no longer grow.
                run.IsEnded = true;
                stoppedCallbacks = run.StoppedCallbacks;
                // Only a run that is still current clears currentRun and takes the next queued
                // job; a replaced run leaves both to its successor.
                if (currentRun == run)
                {
                    currentRun = null;
                    if (queuedJobs.Count > 0)
                    {
                        nextJob = queuedJobs[0];
                        queuedJobs.RemoveAt(0);
                    }
                }
            }
            // Set before the callbacks, releasing a successor waiting in Execute; skipped runs set
            // it too, so a chain of replaced runs unwinds in order.
            run.Ended.Set();
            foreach (Action stopped in stoppedCallbacks)
            {
                stopped();
            }
            if (nextJob != null)
            {
                // The next job gets its own thread through ForceStart; this thread then ends.
                ForceStart(nextJob, null);
            }
        }

        private static void RunJob(Job job, CancellationToken cancellationToken)
        {
            // Sync jobs run through SyncRunner; every other job, mobile ones included, goes to the
            // engine, with a null target path for a job that is not a BackupJob.
            SyncJob syncJob = job as SyncJob;
            if (syncJob != null)
            {
                SyncRunner.Run(syncJob, cancellationToken);
                return;
            }

            BackupJob backupJob = job as BackupJob;
            NBEngine.RunBackup(job.JobID, backupJob == null ? null : backupJob.TargetPath,
                progress => job.JobStatus.Progress = progress, cancellationToken);
        }

        private void OnJobListChanged(Job job, JobListChange change)
        {
            // Copied to a local, so a handler removed on another thread between the check and the
            // call cannot turn the call into a null call.
            var handler = JobListChanged;
            if (handler != null)
            {
                handler(this, new JobListChangedEventArgs(job, change));
            }
        }

        /// <summary>
        /// One attempt to run a job: its cancellation, the event its successor waits on, and the
        /// callbacks ForceStop registers.
        /// </summary>
        private class JobRun
        {
            public JobRun(Job job)
            {
                Job = job;
                Cancellation = new CancellationTokenSource();
                // Manual reset: once set it stays set, so every waiter passes, even a late one.
                Ended = new ManualResetEventSlim(false);
                StoppedCallbacks = new List<Action>();
            }

            public Job Job { get; private set; }

            public CancellationTokenSource Cancellation { get; private set; }

            public ManualResetEventSlim Ended { get; private set; }

            public List<Action> StoppedCallbacks { get; private set; }

            /// <summary>
            /// Set under syncRoot by Execute once it has taken StoppedCallbacks.
            /// </summary>
            public bool IsEnded { get; set; }
        }
    }
}
