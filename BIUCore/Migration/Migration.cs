using System.IO;
using NBEngineLib;

namespace BIUCore.Migration
{
    public enum READ_DATA_TYPES
    {
        RDATA_FILE_READ = 0
    }

    /// <summary>
    /// A job of an older program version, as read from its job file.
    /// </summary>
    public class MigratedJob
    {
        public MigratedJob(NBJobData jobData)
        {
            JobData = jobData;
        }

        /// <summary>
        /// The engine's data of the job; null when the engine could not read the file.
        /// </summary>
        public NBJobData JobData { get; private set; }
    }

    public static class BaseMigration
    {
        /// <summary>
        /// Reads an old job file through the engine.
        /// </summary>
        public static MigratedJob ParseOldJob(READ_DATA_TYPES readType, string jobFilePath, bool isReadOnly)
        {
            return new MigratedJob(NBEngine.ReadOldJobFile(jobFilePath));
        }
    }

    /// <summary>
    /// The program's access to the backup engine.
    /// </summary>
    public class NBEngineInstance
    {
        private static readonly NBEngineInstance instance = new NBEngineInstance();

        public static NBEngineInstance Instance
        {
            get { return instance; }
        }

        private NBEngineInstance()
        {
        }

        public DriveType GetDriverType(string path)
        {
            return NBEngine.GetDriveType(path);
        }
    }
}
