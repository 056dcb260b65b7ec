/*
 * Classifies backup destinations into JobTarget values and converts between JobTarget and
 * DriveType. The two classifiers apply the same order of checks: a network path first, then a path
 * equal to or under the cloud root from CloudHelper, and only then the drive type. A cloud folder
 * on a fixed disk is therefore reported as RemoteService rather than Local. They differ only in
 * where the drive type comes from. Both log and swallow any exception, so callers get IllegaJob
 * instead of an error.
 */
using System;
using System.IO;
using BackItUp.NLogger;
using BackItUp.Infrastructure.Models;
using Utilities.Common;
using BIUCore.Models;
using BIUCore.Migration;
using BIUCore.Cloud;

namespace BackItUp.Infrastructure.Helper
{
    public static class InfrastructureUtility
    {
        public static JobTarget GetJobTargetFromDriveInfo(DriveInfo driveInfo)
        {
            // IllegaJob is the fallback both for failures and for drive types with no mapping,
            // such as Unknown, NoRootDirectory and Ram.
            JobTarget jobTarget = JobTarget.IllegaJob;
            try
            {
                if (string.IsNullOrEmpty(driveInfo.Name))
                {
                    // Thrown only to reach the catch below, which turns an empty name into
                    // IllegaJob; a null driveInfo ends there too, through the Name access.
                    throw new ArgumentNullException();
                }
                else if (Utility.IsNetworkPath(driveInfo.Name))
                {
                    jobTarget = JobTarget.Network;
                }
                else if (PathHelper.IsSubDir(CloudHelper.GetRootPath(), driveInfo.Name) || PathHelper.IsDirEqual(CloudHelper.GetRootPath(), driveInfo.Name))
                {
                    jobTarget = JobTarget.RemoteService;
                }
                else
                {
                    switch (driveInfo.DriveType)
                    {
                        case DriveType.Removable:
                            jobTarget = JobTarget.Removable;
                            break;
                        case DriveType.Fixed:
                            jobTarget = JobTarget.Local;
                            break;
                        case DriveType.CDRom:
                            jobTarget = JobTarget.Cdrom;
                            break;
                        case DriveType.Network:
                            jobTarget = JobTarget.Network;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                LogHelper.UILogger.Error("GetTypeForDrive Failed", exception);
            }

            return jobTarget;
        }

        public static JobTarget GetTypeForDrive(string path)
        {
            JobTarget jobTarget = JobTarget.IllegaJob;
            try
            {
                if (string.IsNullOrEmpty(path))
                {
                    throw new ArgumentNullException();
                }
                else if (Utility.IsNetworkPath(path))
                {
                    jobTarget = JobTarget.Network;
                }
                else if (PathHelper.IsSubDir(CloudHelper.GetRootPath(), path) || PathHelper.IsDirEqual(CloudHelper.GetRootPath(), path))
                {
                    jobTarget = JobTarget.RemoteService;
                }
                else
                {
                    // Unlike GetJobTargetFromDriveInfo, this method takes the drive type from
                    // NBEngineInstance rather than from a DriveInfo.
                    DriveType driveType = NBEngineInstance.Instance.GetDriverType(path);
                    switch (driveType)
                    {
                        case DriveType.Removable:
                            jobTarget = JobTarget.Removable;
                            break;
                        case DriveType.Fixed:
                            jobTarget = JobTarget.Local;
                            break;
                        case DriveType.CDRom:
                            jobTarget = JobTarget.Cdrom;
                            break;
                        case DriveType.Network:
                            jobTarget = JobTarget.Network;
                            break;
                        default:
                            break;
                    }
                }

            }
            catch (Exception exception)
            {
                LogHelper.UILogger.Error("GetTypeForDrive Failed", exception);
            }

            return jobTarget;
        }

        public static DriveType GetDriveType(string path)
        {
            DriveType type = DriveType.Unknown;
            // Keeps the first two characters, e.g. "D:\Backup" gives "D:". This runs outside the
            // try, so a null path or one shorter than two characters throws to the caller instead
            // of returning Unknown.
            string rootPath = path.Substring(0, 2);
            try
            {
                var info = new DriveInfo(rootPath);
                return info.DriveType;
            }
            catch (ArgumentNullException exception)
            {
                LogHelper.UILogger.Error("GetDriveType Failed", exception);
                return type;
            }
            catch (ArgumentException exception)
            {
                LogHelper.UILogger.Error("GetDriveType Failed", exception);
                return type;
            }
        }

        public static DriveType ConvertToDriveType(JobTarget jobTarget)
        {
            // The reverse of the classifiers' switch. RemoteService has no drive type of its own.
            // Like IllegaJob or any unmapped value, it gives Unknown, so converting RemoteService
            // to a drive type and back does not return RemoteService.
            DriveType type = DriveType.Unknown;
            switch (jobTarget)
            {
                case JobTarget.Local:
                    type = DriveType.Fixed;
                    break;
                case JobTarget.Network:
                    type = DriveType.Network;
                    break;
                case JobTarget.RemoteService:
                    type = DriveType.Unknown;
                    break;
                case JobTarget.Cdrom:
                    type = DriveType.CDRom;
                    break;
                case JobTarget.Removable:
                    type = DriveType.Removable;
                    break;
                default:
                    break;
            }

            return type;
        }
    }
}
