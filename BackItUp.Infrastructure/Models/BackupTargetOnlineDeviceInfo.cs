/*
 * Turns a signed-in cloud account into a backup target entry for display. Create first checks the
 * account's e-mail, then reads used and total space, and then builds the object. The provider
 * constructor runs first and sets the target kind, icons and drive name. The object initializer
 * then adds the account's e-mail, space strings, raw sizes and display name.
 */
using System;
using BackItUp.OnlineService;
using BIUCore.Cloud;
using BIUCore.Models;
using Utilities.Common;
using Utilities.Extensions;

namespace BackItUp.Infrastructure.Models
{
    public class BackupTargetOnlineDeviceInfo : BackupTargetDeviceInfo
    {
        public OnlineTarget OnlineTarget { get; set; }

        public IMyCloud CloudEntity { get; set; }

        public string DisplayDriveName { get; set; }

        public string DisplayName { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Providers not listed here leave OnlineTarget, both icons and DisplayDriveName at their
        /// defaults.
        /// </summary>
        public BackupTargetOnlineDeviceInfo(CloudStorageProvider cloudStorageProvider)
        {
            switch (cloudStorageProvider)
            {
                case CloudStorageProvider.GoogleDrive:
                    OnlineTarget = OnlineTarget.GoogleDrive;
                    // The normal and hover icons load the same resource, so hovering does not
                    // change the picture; the same holds for each provider below.
                    ImagePath = (string)ResourceProvider.LoadResource("IMG_Path_GoogleDrive64");
                    HoverImagePath = (string)ResourceProvider.LoadResource("IMG_Path_GoogleDrive64");
                    DisplayDriveName = "Google Drive";
                    break;
                case CloudStorageProvider.AmazonDrive:
                    OnlineTarget = OnlineTarget.AmazonDrive;
                    ImagePath = (string)ResourceProvider.LoadResource("IMG_Path_AmazonIcon");
                    HoverImagePath = (string)ResourceProvider.LoadResource("IMG_Path_AmazonIcon");
                    DisplayDriveName = "Amazon Drive";
                    break;
                case CloudStorageProvider.OneDrive:
                    OnlineTarget = OnlineTarget.OneDrive;
                    ImagePath = (string)ResourceProvider.LoadResource("IMG_Path_OneDrive64");
                    HoverImagePath = (string)ResourceProvider.LoadResource("IMG_Path_OneDrive64");
                    DisplayDriveName = "OneDrive";
                    break;
            }
        }

        public static BackupTargetOnlineDeviceInfo Create(IMyCloud cloud)
        {
            // The ternary guards the GetEmail call, so the next check can handle a null cloud and
            // a missing e-mail together.
            string email = null == cloud ? null : cloud.GetEmail();

            // Returns null for no cloud, or when the cloud reports no e-mail. The e-mail doubles as
            // Text and therefore as ToString().
            if (null == cloud || string.IsNullOrEmpty(email))
                return null;

            // The space queries run only after the e-mail check passes, so an account without an
            // e-mail is never asked for sizes.
            long usedSpace = cloud.GetUsedSpace();
            long totalSpace = cloud.GetTotalSpace();
            // Example: a total of 100 GB with 30 GB used shows 70 GB free. TotalSize and UsedSpace
            // keep the raw values that UsedRate divides.
            long freeSpace = totalSpace - usedSpace;

            // TotalFreeSpace is not set here, so the free amount exists only as the FreeSpace
            // string. The used-space text comes from a resource whose [USED_SPACE] placeholder is
            // replaced with the formatted size.
            return new BackupTargetOnlineDeviceInfo(cloud.CloudProvider)
            {
                Email = email,
                Text = email,
                TotalSpaceString = totalSpace.ToFileSize() + " " + ResourceProvider.LoadString("IDS_TOTAL_SPACE"),
                FreeSpace = freeSpace.ToFileSize() + " " + ResourceProvider.LoadString("IDS_FREE"),
                UsedSpaceString = ResourceProvider.LoadString("IDS_BACKUP_ONLINE_USEDSPACE").Replace("[USED_SPACE]", usedSpace.ToFileSize()),
                CloudEntity = cloud,
                DisplayName = cloud.GetDisplayname(),
                TotalSize = totalSpace,
                UsedSpace = usedSpace,
            };
        }
    }
}
