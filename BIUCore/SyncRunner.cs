using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BIUCore.Error;
using BIUCore.Models;

namespace BIUCore
{
    /// <summary>
    /// One run of a sync job: copies new and changed files, subfolders included, from the left
    /// folder to the right one (SourceToTarget), the other way (TargetToSource), or both ways with
    /// the newer file winning (DoubleWay). Nothing is deleted.
    /// </summary>
    internal static class SyncRunner
    {
        private static readonly TimeSpan TimeResolution = TimeSpan.FromSeconds(2);

        public static void Run(SyncJob job, CancellationToken cancellationToken)
        {
            if (!Directory.Exists(job.LeftPath) || !Directory.Exists(job.RightPath))
            {
                throw new JobFailedException(ErrorCode.WRITE_OBJECT_FOLDER_FAILED);
            }

            SyncType syncType = job.SyncOption == null ? SyncType.DoubleWay : job.SyncOption.SyncType;
            bool bothWays = syncType == SyncType.DoubleWay;
            // Both directions are planned on the folders as they are before anything is copied.
            var copies = new List<KeyValuePair<string, string>>();
            if (syncType != SyncType.TargetToSource)
            {
                PlanCopies(job.LeftPath, job.RightPath, bothWays, copies);
            }
            if (syncType != SyncType.SourceToTarget)
            {
                PlanCopies(job.RightPath, job.LeftPath, bothWays, copies);
            }

            JobStatus status = job.JobStatus;
            status.TotalCount = copies.Count;
            if (copies.Count == 0)
            {
                status.Progress = 100;
            }
            foreach (var copy in copies)
            {
                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(copy.Value));
                    File.Copy(copy.Key, copy.Value, true);
                    File.SetLastWriteTimeUtc(copy.Value, File.GetLastWriteTimeUtc(copy.Key));
                }
                catch (IOException)
                {
                    throw new JobFailedException(ErrorCode.WRITE_OBJECT_FAILED);
                }
                catch (UnauthorizedAccessException)
                {
                    throw new JobFailedException(ErrorCode.WRITE_OBJECT_FAILED);
                }
                status.FinishedCount++;
                status.Progress = status.FinishedCount * 100 / copies.Count;
            }
        }

        /// <summary>
        /// Creates the source's subfolders on the target side and lists the files to copy: those
        /// the target lacks, and those that differ from it (one way) or are newer (both ways).
        /// </summary>
        private static void PlanCopies(string sourceRoot, string targetRoot, bool onlyNewer, List<KeyValuePair<string, string>> copies)
        {
            string source = Path.GetFullPath(sourceRoot).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            foreach (string folder in Directory.GetDirectories(source, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.Combine(targetRoot, folder.Substring(source.Length + 1)));
            }

            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var sourceFile = new FileInfo(file);
                var targetFile = new FileInfo(Path.Combine(targetRoot, file.Substring(source.Length + 1)));
                // Write times closer than the file systems' coarsest resolution (FAT: 2 seconds)
                // count as the same, so a copied file is not copied again.
                TimeSpan newerBy = sourceFile.LastWriteTimeUtc - targetFile.LastWriteTimeUtc;
                bool isChanged = onlyNewer
                    ? newerBy > TimeResolution
                    : newerBy.Duration() > TimeResolution || sourceFile.Length != targetFile.Length;
                if (!targetFile.Exists || isChanged)
                {
                    copies.Add(new KeyValuePair<string, string>(sourceFile.FullName, targetFile.FullName));
                }
            }
        }
    }

    /// <summary>
    /// A run that failed with the error code the job then carries.
    /// </summary>
    internal class JobFailedException : Exception
    {
        public JobFailedException(ErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }

        public ErrorCode ErrorCode { get; private set; }
    }
}
