/*
 * Drives sync jobs through JobUtility.StartOneJobCommand over two fresh temporary folders per
 * test, and checks copy direction, conflicts, error codes and job lookup. Run starts a job and
 * blocks until it has ended; JobExtensionTests uses it too. The assembly attribute turns off
 * parallel tests across the whole assembly, so tests that share the one UIJobManagerInstance never
 * run together.
 */
using System;
using System.IO;
using System.Threading;
using BackItUp.Infrastructure.CommonUtility;
using BIUCore;
using BIUCore.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackItUp.Tests
{
    public class JobUtilityTests : IDisposable
    {
        private readonly string left = TempFolder.Create();
        private readonly string right = TempFolder.Create();

        public void Dispose()
        {
            Directory.Delete(left, true);
            Directory.Delete(right, true);
        }

        /// <summary>
        /// Left-only files (a.txt, sub/b.txt) should reach the right when toRight. The right-only
        /// c.txt should reach the left when toLeft. The nested b.txt checks that subfolders are
        /// created.
        /// </summary>
        [Theory]
        [InlineData(SyncType.SourceToTarget, true, false)]
        [InlineData(SyncType.TargetToSource, false, true)]
        [InlineData(SyncType.DoubleWay, true, true)]
        public void StartOneJobCommand_SyncsTheFoldersAsTheSyncTypeSays(SyncType syncType, bool toRight, bool toLeft)
        {
            Write(left, @"a.txt", "left a", DateTime.UtcNow.AddHours(-2));
            Write(left, Path.Combine("sub", "b.txt"), "left b", DateTime.UtcNow.AddHours(-2));
            Write(right, "c.txt", "right c", DateTime.UtcNow.AddHours(-2));
            // Both sides hold d.txt; the right one is newer.
            Write(left, "d.txt", "old d", DateTime.UtcNow.AddHours(-3));
            Write(right, "d.txt", "new d", DateTime.UtcNow.AddHours(-1));

            SyncJob job = NewSyncJob(syncType);
            Run(job);

            Assert.Null(job.Error);
            Assert.Equal(toRight, File.Exists(Path.Combine(right, "a.txt")));
            Assert.Equal(toRight, File.Exists(Path.Combine(right, "sub", "b.txt")));
            Assert.Equal(toLeft, File.Exists(Path.Combine(left, "c.txt")));
            // One way copies the changed file over the other side; both ways the newer one wins.
            Assert.Equal(syncType == SyncType.SourceToTarget ? "old d" : "new d", File.ReadAllText(Path.Combine(right, "d.txt")));
            Assert.Equal(syncType == SyncType.SourceToTarget ? "old d" : "new d", File.ReadAllText(Path.Combine(left, "d.txt")));
            // After a finished run, progress should read 100, and both the running state and the
            // UI state should report not running.
            Assert.Equal(100, job.JobStatus.Progress);
            Assert.Equal(JobState.JobState_Idle, job.JobStatus.RunningState);
            Assert.False(JobUtility.GetIsJobRunning(job.JobStatus.UIState));
        }

        [Fact]
        public void StartOneJobCommand_SetsAFolderErrorWhenAFolderIsMissing()
        {
            SyncJob job = NewSyncJob(SyncType.SourceToTarget);
            // The missing target subfolder is expected to fail the run with this code instead of
            // being created.
            job.RightPath = Path.Combine(right, "missing");
            Run(job);

            Assert.Equal(BIUCore.Error.ErrorCode.WRITE_OBJECT_FOLDER_FAILED, job.Error.ErrorCode);
        }

        [Fact]
        public void GetJobByID_FindsAJobOfAnyListIgnoringCase()
        {
            SyncJob syncJob = NewSyncJob(SyncType.DoubleWay);
            var backupJob = (BackupJob)Job.CreateNewJob(JobType.Backup);
            // The sync job is registered through AddSyncJob and the backup job through SaveJob, so
            // GetJobByID has to search both lists. The upper-cased ID checks that the match
            // ignores case.
            DataManager.UIJobManagerInstance.SaveJob(backupJob);

            Assert.Same(syncJob, JobUtility.GetJobByID(syncJob.JobID.ToUpperInvariant()));
            Assert.Same(backupJob, JobUtility.GetJobByID(backupJob.JobID));
            Assert.Null(JobUtility.GetJobByID(Guid.NewGuid().ToString()));
            Assert.Null(JobUtility.GetJobByID(string.Empty));
        }

        private SyncJob NewSyncJob(SyncType syncType)
        {
            var job = (SyncJob)Job.CreateNewJob(JobType.Sync);
            // Naming and adding the job registers it with the shared manager, where GetJobByID
            // looks.
            job.JobName = DataManager.UIJobManagerInstance.GetUniqueJobName(job);
            job.LeftPath = left;
            job.RightPath = right;
            job.SyncOption = new SyncOption { SyncType = syncType };
            DataManager.UIJobManagerInstance.AddSyncJob(job);
            return job;
        }

        /// <summary>
        /// Starts the job as a row's Run Now does and waits for its end.
        /// </summary>
        internal static void Run(Job job)
        {
            using (var ended = new ManualResetEventSlim())
            {
                EventHandler<JobStatusChangedEventArgs> onEnd = (s, e) => ended.Set();
                job.JobStatus.JobEndEventHandler += onEnd;
                JobUtility.StartOneJobCommand(job);
                Assert.True(ended.Wait(TimeSpan.FromSeconds(20)), "the job did not end");
                // Removing the handler keeps a later run of the same job from setting this
                // disposed event.
                job.JobStatus.JobEndEventHandler -= onEnd;
            }
            // The end event alone does not show that the manager has let go of the job. This
            // waits, for up to five seconds and without failing, until RunningJob is something
            // else, so the next start does not find the job still running.
            SpinWait.SpinUntil(() => DataManager.UIJobManagerInstance.RunningJob != job, TimeSpan.FromSeconds(5));
        }

        private static void Write(string folder, string relativePath, string text, DateTime lastWriteTimeUtc)
        {
            string path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            // WriteAllText stamps the current time, so the time is set afterwards to let each test
            // choose which copy is newer.
            File.SetLastWriteTimeUtc(path, lastWriteTimeUtc);
        }
    }

    internal static class TempFolder
    {
        public static string Create()
        {
            // The GUID in "N" form makes each folder unique, and the shared BackItUp.Tests parent
            // keeps the folders together under the temp directory.
            string path = Path.Combine(Path.GetTempPath(), "BackItUp.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
