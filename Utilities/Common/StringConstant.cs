namespace Utilities.Common
{
    /// <summary>
    /// Keys of the entries that travel in the navigation parameters.
    /// </summary>
    public static class StringConstant
    {
        public const string PARAM_KEY_BACKUP_JOBUTILITY = "BackupJobUtility";
        public const string PARAM_KEY_CLOUD_UPGRADESETTINGINFO = "CloudUpgradeSettingInfo";
        public const string PARAM_KEY_HOME_MODIFIEDJOB = "HomeModifiedJob";
        public const string PARAM_KEY_RESTORE_JOBUTILITY = "RestoreJobUtility";
        public const string PARAM_KEY_RESTORE_BROWSEUIRESTOREDATA = "RestoreBrowseUIRestoreData";
    }
}
