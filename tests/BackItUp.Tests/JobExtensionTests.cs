/*
 * Checks the text helpers JobExtension adds to jobs: remaining-time estimates and the refresh rate
 * they pick, last-run wording by schedule, relative times, the sync progress line, online target
 * pages and password checks. Time inputs are built from DateTime.Now or Today, so the expected
 * words hold on any day. The sync progress test runs a real job through JobUtilityTests.Run over
 * temporary folders.
 */
using System;
using System.IO;
using BackItUp.Infrastructure.Extensions;
using BIUCore.Models;
using LocalFileRestore;
using Xunit;

namespace BackItUp.Tests
{
    public class JobExtensionTests
    {
        /// <summary>
        /// Seconds are dropped, so 0:01:40 reads "1 minute", and under a minute reads "Less than 1
        /// minute". By 5:50 minutes are dropped too, without rounding up, and refresh slows to 15
        /// minutes. From a day on, the text counts days and hours, so 26 h gives 1 day 2 hours and
        /// 73 h gives 3 days 1 hour, with refresh every 30 minutes. Singular or plural follows each
        /// count.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 30, "Less than 1 minute remaining", JobExtension.RefreshFrequencyType.Every1Minute)]
        [InlineData(0, 1, 40, "1 minute remaining", JobExtension.RefreshFrequencyType.Every1Minute)]
        [InlineData(0, 25, 0, "25 minutes remaining", JobExtension.RefreshFrequencyType.Every1Minute)]
        [InlineData(1, 1, 0, "1 hour 1 minute remaining", JobExtension.RefreshFrequencyType.Every1Minute)]
        [InlineData(2, 30, 0, "2 hours 30 minutes remaining", JobExtension.RefreshFrequencyType.Every1Minute)]
        [InlineData(5, 50, 0, "5 hours remaining", JobExtension.RefreshFrequencyType.Every15Minutes)]
        [InlineData(26, 0, 0, "1 day 2 hours remaining", JobExtension.RefreshFrequencyType.Every30Minutes)]
        [InlineData(73, 0, 0, "3 days 1 hour remaining", JobExtension.RefreshFrequencyType.Every30Minutes)]
        public void GetEstimatedTime_GivesTheRemainingTimeText(int hours, int minutes, int seconds, string text, JobExtension.RefreshFrequencyType frequency)
        {
            // Passed by ref, so the second assert reads the rate GetEstimatedTime wrote.
            var refresh = JobExtension.RefreshFrequencyType.None;

            Assert.Equal(text, JobExtension.GetEstimatedTime(new TimeSpan(hours, minutes, seconds), ref refresh));
            Assert.Equal(frequency, refresh);
        }

        [Fact]
        public void GetEstimatedTime_IsEmptyWithAnImmediateRefreshBeforeAnEstimate()
        {
            var refresh = JobExtension.RefreshFrequencyType.None;

            // Unlike the 30-second row, zero gives no text at all and sets the refresh to
            // Immediate.
            Assert.Equal(string.Empty, JobExtension.GetEstimatedTime(TimeSpan.Zero, ref refresh));
            Assert.Equal(JobExtension.RefreshFrequencyType.Immediate, refresh);
        }

        [Fact]
        public void GetFormattedTime_TellsTheLastRunBySchedule()
        {
            Job job = Job.CreateNewJob(JobType.Sync);
            job.JobScheduleOption = new JobScheduleOption { ScheduleType = JobScheduleType.Manually };
            // Nine o'clock today, shifted by whole days, lands on the intended calendar days. The
            // expected strings use the same short time and date formatting, so they match under
            // any culture.
            DateTime today = DateTime.Today.AddHours(9);

            // DateTime.MinValue is expected to read as never run.
            Assert.Equal("Never run", job.GetFormattedTime(DateTime.MinValue));
            Assert.Equal("Last run completed Today " + today.ToShortTimeString(), job.GetFormattedTime(today));
            Assert.Equal("Last run aborted Yesterday " + today.AddDays(-1).ToShortTimeString(), job.GetFormattedUserAbortTime(today.AddDays(-1)));
            Assert.Equal("Last run completed 3 days ago", job.GetFormattedTime(today.AddDays(-3)));

            // With a user-defined schedule, a run ten days back shows only its date, and the abort
            // text says "canceled" where the manual schedule said "aborted".
            job.JobScheduleOption.ScheduleType = JobScheduleType.JobRunAsMyDefine;
            Assert.Equal("Last run at " + today.AddDays(-10).ToShortDateString(), job.GetFormattedTime(today.AddDays(-10)));
            Assert.Equal("Last run canceled Tomorrow " + today.AddDays(1).ToShortTimeString(), job.GetFormattedUserAbortTime(today.AddDays(1)));
        }

        [Fact]
        public void GetCustomTimeCompareToNowDetail_CountsTheTimeWithinADay()
        {
            // Within a day the helper counts minutes or hours back from now, and older dates count
            // days; five hours ahead is expected as "Tomorrow".
            Assert.Equal("Right now", JobExtension.GetCustomTimeCompareToNowDetail(DateTime.Now));
            Assert.Equal("5 minutes ago", JobExtension.GetCustomTimeCompareToNowDetail(DateTime.Now.AddMinutes(-5)));
            Assert.Equal("3 hours ago", JobExtension.GetCustomTimeCompareToNowDetail(DateTime.Now.AddHours(-3)));
            Assert.Equal("3 days ago", JobExtension.GetCustomTimeCompareToNowDetail(DateTime.Now.AddDays(-3)));
            Assert.Equal("Tomorrow", JobExtension.GetCustomTimeCompareToNowDetail(DateTime.Now.AddHours(5)));
        }

        [Fact]
        public void GetSyncJobProgressDescription_CountsTheFilesOfTheRun()
        {
            // The first run copies one file and reports "1 / 1 file". After a file is added on
            // each side, the second run is expected to report two files, in the plural.
            string left = TempFolder.Create();
            string right = TempFolder.Create();
            File.WriteAllText(Path.Combine(left, "one.txt"), "1");
            var job = (SyncJob)Job.CreateNewJob(JobType.Sync);
            job.LeftPath = left;
            job.RightPath = right;

            JobUtilityTests.Run(job);
            Assert.Equal("100%, 1 / 1 file", job.GetSyncJobProgressDescription());

            File.WriteAllText(Path.Combine(left, "two.txt"), "2");
            File.WriteAllText(Path.Combine(right, "three.txt"), "3");
            JobUtilityTests.Run(job);
            Assert.Equal("100%, 2 / 2 files", job.GetSyncJobProgressDescription());
            // A sync job is expected to have no backup progress text.
            Assert.Equal(string.Empty, job.GetBackupJobProgressDescription());

            Directory.Delete(left, true);
            Directory.Delete(right, true);
        }

        [Fact]
        public void GetOnlineUrlString_GivesTheWebPageOfTheOnlineTarget()
        {
            var job = (BackupJob)Job.CreateNewJob(JobType.Backup);
            // The plus and at signs are expected percent-encoded (%2B, %40) in the email query; an
            // empty address leaves the query out.
            job.Option = new BackupOption { OnlineUserEmail = "jo+1@mail.example" };

            job.ExtendJobTarget.OnlineTarget = OnlineTarget.Online_BackItUp;
            Assert.EndsWith("?email=jo%2B1%40mail.example", job.GetOnlineUrlString());
            Assert.StartsWith("https://", job.GetOnlineUrlString());

            job.Option.OnlineUserEmail = string.Empty;
            Assert.DoesNotContain("?email=", job.GetOnlineUrlString());

            job.ExtendJobTarget.OnlineTarget = OnlineTarget.GoogleDrive;
            Assert.Equal("https://drive.google.com/drive/my-drive", job.GetOnlineUrlString());
            job.ExtendJobTarget.OnlineTarget = (OnlineTarget)42;
            Assert.Equal(string.Empty, job.GetOnlineUrlString());
        }

        [Fact]
        public void IsCorrectPassword_ComparesCaseSensitivelyAndRefusesWhatIsNotAJob()
        {
            var job = (BackupJob)Job.CreateNewJob(JobType.Backup);
            // The BackupJob overload compares against Option.Password case-sensitively.
            job.Option = new BackupOption { Password = "Secret" };
            Assert.True(job.IsCorrectPassword("Secret"));
            Assert.False(job.IsCorrectPassword("secret"));

            Job plainJob = job;
            // Without a JobFilePath, even the right password is refused. Once a path is set, the
            // migration version accepts it, a wrong-case password still fails, and NOTAJOB refuses
            // regardless.
            Assert.False(plainJob.IsCorrectPassword("Secret", job.Option, DataVersion.DataVersion_V3_CURRENT));
            plainJob.JobFilePath = Path.Combine(Path.GetTempPath(), "job.nbj");
            Assert.True(plainJob.IsCorrectPassword("Secret", job.Option, DataVersion.DataVersion_V3_Mig));
            Assert.False(plainJob.IsCorrectPassword("secret", job.Option, DataVersion.DataVersion_V3_CURRENT));
            Assert.False(plainJob.IsCorrectPassword("Secret", job.Option, DataVersion.DataVersion_NOTAJOB));
            // An older version asks the engine, which cannot read the old job file.
            Assert.False(plainJob.IsCorrectPassword("Secret", job.Option, (DataVersion)7));
        }
    }
}
