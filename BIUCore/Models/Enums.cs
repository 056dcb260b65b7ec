namespace BIUCore.Models
{
    /// <summary>
    /// Kind of a job. Members with the same value are the spellings that different screens use.
    /// </summary>
    public enum JobType
    {
        Data = 0,
        Backup = Data,
        BackupJob = Data,
        BACK_UP = Data,
        Sync = 1,
        SYNC = Sync,
        Mobile = 2,
        MOBILE = Mobile,
        System = 3,
        BMR = 4,
        Custom = 5
    }

    /// <summary>
    /// Where a backup job writes. Members with the same value are spellings of one target.
    /// </summary>
    public enum JobTarget
    {
        IllegaJob = -1,
        LocalMachine = 0,
        Local = LocalMachine,
        Target_Logical = LocalMachine,
        Network = 1,
        Target_Network = Network,
        Removable = 2,
        Target_USB = Removable,
        Cdrom = 3,
        Target_Optical = Cdrom,
        ImageBackupToOptical = Cdrom,
        OnlineStorage = 4,
        Online = OnlineStorage,
        Target_Online = OnlineStorage,
        RemoteService = 5
    }

    public enum OnlineTarget
    {
        Ellemex = 0,
        Online_BackItUp = Ellemex,
        GoogleDrive = 1,
        Online_Google = GoogleDrive,
        AmazonS3 = 2,
        AmazonDrive = AmazonS3,
        Online_Amazon = AmazonS3,
        OneDrive = 3,
        Online_Microsoft = OneDrive
    }

    /// <summary>
    /// The state a job's row shows. States of a running job are numbered below 20, all others
    /// 20 and above (JobUtility.GetIsJobRunning).
    /// </summary>
    public enum UIJobState
    {
        UI_JOB_STATE_INDEXING = 1,
        UI_JOB_STATE_RUNNING = 2,
        UI_JOB_STATE_IDLE = 20,
        NET_CONTEXT_LOST = 21,
        BROKEN_FILE_EXIST = 22
    }

    /// <summary>
    /// Whether the engine runs the job.
    /// </summary>
    public enum JobState
    {
        JobState_Idle = 0,
        JobState_Running = 1
    }

    public enum ODDBackupStep
    {
        ODDBS_COPYING = 1,
        ODDBS_COMPRESSINGISO = 2,
        ODDBS_BURNING = 3
    }

    public enum JobScheduleType
    {
        NONE = 0,
        NotScheduled = NONE,
        Manually = 1,
        Daily = 2,
        Weekly = 3,
        Monthly = 4,
        ContinuousProtection = 5,
        JobRunAsMyDefine = 6
    }

    /// <summary>
    /// Direction of a sync job: both ways (newer file wins), left to right, or right to left.
    /// </summary>
    public enum SyncType
    {
        DoubleWay = 0,
        CompareBothSides = DoubleWay,
        SourceToTarget = 1,
        TargetToSource = 2
    }

    public enum MonthlyMode
    {
        NthDayOfMonth = 0,
        NthWeekOfMonth = 1
    }

    /// <summary>
    /// Which occurrence of a weekday in the month; First is 1.
    /// </summary>
    public enum WeekOfMonth
    {
        First = 1,
        Second = 2,
        Third = 3,
        Forth = 4,
        Last = 5
    }
}
