/*
 * Exercises several application helpers: the licence manager's refused start-up, the feedback
 * cache file written and read back, feedback sent to the support desk, and the mapping between
 * paths, job targets and drive types. Each test cleans up or isolates its own data. The feedback
 * test deletes its cache file. The support-desk test uses a fresh address so that users created
 * earlier in the process cannot match its search.
 */
using System;
using System.IO;
using BackItUp.Infrastructure.EllemexAPIWrapper;
using BackItUp.Infrastructure.Helper;
using BIUCore.Cloud;
using BIUCore.Models;
using Ellemex.Framework.Toolkit;
using Utilities.Common;
using Xunit;
using ZendeskApi_v2;

namespace BackItUp.Tests
{
    public class HelperTests
    {
        [Fact]
        public void LicenseInit_IsRefusedAndLeavesNoLicence()
        {
            EllemexLicenseManager manager = EllemexLicenseManager.Instance;

            // Init is expected to throw, and the following asserts check that the failure leaves
            // both licence properties null while the knowhow URL still holds its fixed value.
            Assert.Throws<FrameworkException>(() => manager.Init());
            Assert.Null(manager.ApplicationLicense);
            Assert.Null(manager.EllemexApplication);
            Assert.Equal("http://www.vendor.example", manager.EllemexKnowhowUrl);
        }

        [Fact]
        public void FeedbackHelper_ReadsBackTheCachedFeedback()
        {
            var helper = new FeedbackHelper();
            // The angle brackets, quotes and line break check that the cache file round trip keeps
            // characters a text format would have to escape.
            var feedback = new Feedback { UserName = "Jo <Doe>", Email = "jo@mail.example", Description = "It \"failed\"\ntwice", IsLogAttached = true };
            try
            {
                helper.Create(feedback);

                Assert.True(helper.IsConfigurationFileExist());
                Feedback cached = helper.GetFailedFeedback();
                Assert.Equal(feedback.UserName, cached.UserName);
                Assert.Equal(feedback.Email, cached.Email);
                Assert.Equal(feedback.Description, cached.Description);
                Assert.True(cached.IsLogAttached);
            }
            finally
            {
                // Deleting the file in finally means a failed assert cannot leave a cached
                // feedback behind; the assert after it expects null once no file exists.
                File.Delete(helper.TargetPath);
            }
            Assert.Null(helper.GetFailedFeedback());
        }

        [Fact]
        public void ZendeskHelper_SendFeedback_CreatesTheUserOnceAndFindsItAgain()
        {
            string email = Guid.NewGuid().ToString("N") + "@mail.example";
            string attachment = Path.Combine(TempFolder.Create(), "log.txt");
            File.WriteAllText(attachment, "log");

            Assert.Equal(ZendeskHelper.ZendeskErrorType.OK, ZendeskHelper.SendFeedback(email, "Jo", "first", attachment).Type);
            // This second send uses the upper-cased address, a new name and no attachment. The
            // search below then expects one user carrying the new name, so SendFeedback must find
            // the existing user whatever the case and update it instead of adding another.
            Assert.Equal(ZendeskHelper.ZendeskErrorType.OK, ZendeskHelper.SendFeedback(email.ToUpperInvariant(), "Jo Doe", "second", null).Type);

            // The ZendeskApi constructor ignores its connection details, and its requests reach
            // the same static SupportDeskStore that SendFeedback used, so this new client sees
            // those users.
            var users = new ZendeskApi("https://support.example/api/v2", "user", string.Empty, "token", "en-us").Users.SearchByEmail(email);
            Assert.Equal(1, users.Count);
            Assert.Equal("Jo Doe", users.Users[0].Name);
            Directory.Delete(Path.GetDirectoryName(attachment), true);
        }

        [Fact]
        public void InfrastructureUtility_TellsTheTargetTypeOfAPath()
        {
            // Empty maps to IllegaJob, a UNC share to Network, and the cloud root or any path
            // under it to RemoteService.
            Assert.Equal(JobTarget.IllegaJob, InfrastructureUtility.GetTypeForDrive(string.Empty));
            Assert.Equal(JobTarget.Network, InfrastructureUtility.GetTypeForDrive(@"\\server\share"));
            Assert.Equal(JobTarget.RemoteService, InfrastructureUtility.GetTypeForDrive(CloudHelper.GetRootPath()));
            Assert.Equal(JobTarget.RemoteService, InfrastructureUtility.GetTypeForDrive(Path.Combine(CloudHelper.GetRootPath(), "photos")));

            Assert.Equal(DriveType.Fixed, InfrastructureUtility.ConvertToDriveType(JobTarget.Local));
            Assert.Equal(DriveType.CDRom, InfrastructureUtility.ConvertToDriveType(JobTarget.Cdrom));
            Assert.Equal(DriveType.Removable, InfrastructureUtility.ConvertToDriveType(JobTarget.Target_USB));
            Assert.Equal(DriveType.Unknown, InfrastructureUtility.ConvertToDriveType(JobTarget.RemoteService));
        }
    }
}
