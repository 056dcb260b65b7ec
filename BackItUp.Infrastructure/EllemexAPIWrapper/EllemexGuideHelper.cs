// The guide tracking service is not part of this program: EllemexGuideHelper writes to the
// log what it would send, and sends nothing.
using BackItUp.Infrastructure.Interface;
using BackItUp.NLogger;

namespace BackItUp.Infrastructure.EllemexAPIWrapper
{
    public enum EllemexGuideRunOperation
    {
        Backup = 1,
        Restore = 2,
        Sync = 3
    }

    public enum EllemexGuideBackupOperation
    {
        RunBackup = 1,
        CancelBackup = 2
    }

    public enum EllemexGuideRestoreOperation
    {
        RunRestore = 1,
        CancelRestore = 2
    }

    public enum EllemexGuideSyncOperation
    {
        RunSync = 1,
        CancelSync = 2
    }

    public enum EllemexGuideUnknownOperation
    {
        Unknown = 0
    }

    /// <summary>
    /// Level one of the sync wizard's tracking (the folders page sends the same value, 4).
    /// </summary>
    public enum OperationInOneWindow
    {
        SyncJob = 4
    }

    /// <summary>
    /// Level two of the sync wizard's tracking (the folders page sends the same value, 1).
    /// </summary>
    public enum OperationInSyncJob
    {
        SyncSettings = 1
    }

    public enum ScreenInfo
    {
        General = 1
    }

    public static class EllemexGuideHelper
    {
        public static void SendEllemexGuideTracking(IEllemexGuideTracking tracking)
        {
            LogHelper.UILogger.InfoFormat("Guide tracking (not sent): {0}.{1}.{2}.{3}, screen {4}, error {5}, extra \"{6}\", error message \"{7}\"",
                tracking.ContextOperationLevelOne, tracking.ContextOperationLevelTwo, tracking.ContextOperationLevelThree, tracking.ContextOperationLevelFour,
                tracking.ContextScreen, tracking.ContextError, tracking.ExtraMessage, tracking.ErrorMessage);
        }
    }
}
