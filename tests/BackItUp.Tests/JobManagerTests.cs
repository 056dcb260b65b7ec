/*
 * Runs real one-way sync jobs through the process-wide UIJobManager, each copying file.txt from a
 * temporary source into its own target, and checks queueing and stopping. xUnit builds a new
 * instance for each test, so the constructor fills a fresh source and Dispose deletes all three
 * folders. Each test blocks on an event set by a job-end or stop callback, for up to 20 seconds,
 * and checks files and state only afterwards.
 */
using System;
using System.IO;
using System.Threading;
using BIUCore;
using BIUCore.Models;
using Xunit;

namespace BackItUp.Tests
{
    /// <summary>
    /// The run rules the wizard and the rows rest on: one job at a time, queued jobs start when
    /// the running one ends, and a stopped job copies nothing more.
    /// </summary>
    public class JobManagerTests : IDisposable
    {
        /// <summary>
        /// The same manager is used by JobUtilityTests; the assembly-level setting there keeps
        /// tests from running at the same time.
        /// </summary>
        private readonly UIJobManager manager = DataManager.UIJobManagerInstance;
        private readonly string source = TempFolder.Create();
        private readonly string firstTarget = TempFolder.Create();
        private readonly string secondTarget = TempFolder.Create();

        public JobManagerTests()
        {
            File.WriteAllText(Path.Combine(source, "file.txt"), "data");
        }

        public void Dispose()
        {
            Directory.Delete(source, true);
            Directory.Delete(firstTarget, true);
            Directory.Delete(secondTarget, true);
        }

        [Fact]
        public void SetTempAbortJob_StartsTheQueuedJobWhenTheRunningOneEnds()
        {
            SyncJob first = NewSyncJob(firstTarget);
            SyncJob second = NewSyncJob(secondTarget);
            bool isQueued = false;
            using (var secondEnded = new ManualResetEventSlim())
            {
                second.JobStatus.JobEndEventHandler += (s, e) => secondEnded.Set();
                // isQueued records inside the start callback whether second was left idle behind
                // first. It is asserted only after the wait, so a false value fails the test here
                // and is not lost in the callback.
                manager.ForceStart(first, () =>
                {
                    manager.SetTempAbortJob(second);
                    isQueued = manager.RunningJob == first && second.JobStatus.RunningState == JobState.JobState_Idle;
                });

                Assert.True(secondEnded.Wait(TimeSpan.FromSeconds(20)));
            }
            Assert.True(isQueued);
            Assert.True(File.Exists(Path.Combine(firstTarget, "file.txt")));
            Assert.True(File.Exists(Path.Combine(secondTarget, "file.txt")));
        }

        [Fact]
        public void ForceStop_EndsTheRunBeforeItCopiesAndTellsWhenStopped()
        {
            SyncJob job = NewSyncJob(firstTarget);
            using (var stopped = new ManualResetEventSlim())
            {
                // stopped.Set is the stop callback; stopping from inside the start callback is
                // expected to end the run before anything is copied.
                manager.ForceStart(job, () => manager.ForceStop(job, stopped.Set));

                Assert.True(stopped.Wait(TimeSpan.FromSeconds(20)));
            }
            Assert.False(File.Exists(Path.Combine(firstTarget, "file.txt")));
            Assert.Null(job.Error);
            Assert.Equal(JobState.JobState_Idle, job.JobStatus.RunningState);
        }

        /// <summary>
        /// Source-to-target keeps the run one-way, so only the given target receives file.txt.
        /// </summary>
        private SyncJob NewSyncJob(string target)
        {
            var job = (SyncJob)Job.CreateNewJob(JobType.Sync);
            job.LeftPath = source;
            job.RightPath = target;
            job.SyncOption = new SyncOption { SyncType = SyncType.SourceToTarget };
            return job;
        }
    }
}
